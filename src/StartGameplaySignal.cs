/*
 * Declares a parameterless StrangeIoC signal type whose dispatch carries no data.
 */
using strange.extensions.signal.impl;

public class StartGameplaySignal : Signal
{
}
