/*
 * Maps mouse buttons pressed on a tile to editor actions: left selects in Dual mode, right selects
 * in Single mode, and middle toggles the tile's tip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EditorTilePointerHandler : MonoBehaviour, IPointerDownHandler
{
	[SerializeField]
	private EditorTileView view;

	public void OnPointerDown(PointerEventData eventData)
	{
		if(eventData.button == PointerEventData.InputButton.Left)
		{
			view.OnTileSelected(false);
		}
		else if(eventData.button == PointerEventData.InputButton.Right)
		{
			view.OnTileSelected(true);
		}
		else if(eventData.button == PointerEventData.InputButton.Middle)
		{
			view.SpawnRemoveTip();
		}
	}
}
