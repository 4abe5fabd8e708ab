/*
 * Signal carrying the editor's tile views keyed by int; the editor context binds it to
 * CreateMapModelCommand.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

public class CreateMapModelSignal : Signal<Dictionary<int, EditorTileView>>
{
}
