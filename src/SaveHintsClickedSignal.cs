/*
 * Parameterless signal that the editor context binds to SaveHintsClickedCommand.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

public class SaveHintsClickedSignal : Signal
{
}
