/*
 * Asset holding a single editor flag, creatable from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MapEditorParameters", menuName = "TeldaLix/MapEditorParameters")]
public class MapEditorParameters : ScriptableObject
{
	public bool loadedFromLoadButton;
}
