/*
 * Relays a tile view's selection callback as a signal carrying that tile's ID, and unhooks the
 * callback on removal if the view still exists.
 */
using BI.Strange;
using UnityEngine;

public class EditorTileMediator : BIMediator<EditorTileView>
{
	[Inject]
	public EditorTileSelectedSignal editorTileSelectedSignal { get; set; }

	public override void OnRegister()
	{
		view.TileSelected += OnTileSelected;
	}

	private void OnTileSelected()
	{
		editorTileSelectedSignal.Dispatch(view.id);
	}

	public override void OnRemove()
	{
		if(view != null)
		{
			view.TileSelected -= OnTileSelected;
		}
	}
}
