/*
 * Parameterless signal that the editor context dispatches in postBindings to run
 * InitializeEditorCommand.
 */
using strange.extensions.signal.impl;

public class InitializeEditorSignal : Signal
{
}
