/*
 * Parameterless signal that the editor context binds to PlayCurrentMapClickedCommand.
 */
using strange.extensions.signal.impl;

public class PlayCurrentMapClickedSignal : Signal
{
}
