/*
 * Parameterless signal, dispatched first by InitializeEditorCommand and registered as a singleton.
 */
using strange.extensions.signal.impl;

public class CreateMapViewSignal : Signal
{
}
