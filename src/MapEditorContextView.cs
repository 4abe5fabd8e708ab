/*
 * Context view that creates MapEditorContext through BIContextView, adding no members.
 */
using UnityEngine;
using BI.Strange;

public class MapEditorContextView : BIContextView<MapEditorContext>
{
}
