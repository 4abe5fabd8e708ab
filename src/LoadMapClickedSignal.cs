/*
 * Signal carrying a LevelObject, registered as a singleton in the map editor context.
 */
using strange.extensions.signal.impl;

public class LoadMapClickedSignal : Signal<LevelObject>
{
}
