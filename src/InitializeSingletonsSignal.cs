/*
 * Parameterless Strange signal with no payload or behaviour of its own.
 */
using strange.extensions.signal.impl;

public class InitializeSingletonsSignal : Signal
{
}
