/*
 * Parameterless Strange signal, registered as a singleton in the map editor context.
 */
using strange.extensions.signal.impl;

public class CreateMapClickedSignal : Signal
{
}
