/*
 * Signal carrying an int, registered as a singleton in the map editor context.
 */
using strange.extensions.signal.impl;

public class EditorTileSelectedSignal : Signal<int>
{
}
