/*
 * Connects the editor map view to injected signals. The create-view signal registers every scene
 * tile with the view, and create clicks send the view's tile dictionary off to build a model. Play
 * clicks destroy the view, load clicks rebuild it from a saved level, and tile selections are
 * forwarded to it. OnRemove detaches exactly the listeners OnRegister attached.
 */
using BI.Strange;
using UnityEngine;

public class EditorMapMediator : BIMediator<EditorMapView>
{
	[Inject]
	public CreateMapViewSignal createMapViewSignal { get; set; }

	[Inject]
	public CreateMapModelSignal createMapModelSignal { get; set; }

	[Inject]
	public CreateMapClickedSignal createMapClickedSignal { get; set; }

	[Inject]
	public PlayCurrentMapClickedSignal playCurrentMapClickedSignal { get; set; }

	[Inject]
	public LoadMapClickedSignal loadMapClickedSignal { get; set; }

	[Inject]
	public EditorTileSelectedSignal editorTileSelectedSignal { get; set; }

	public override void OnRegister()
	{
		createMapViewSignal.AddListener(Initialize);

		createMapClickedSignal.AddListener(CreateMapModel);
		playCurrentMapClickedSignal.AddListener(DestroyMapView);
		loadMapClickedSignal.AddListener(LoadMap);

		editorTileSelectedSignal.AddListener(OnEditorTileSelected);
	}

	private void CreateMapModel()
	{
		createMapModelSignal.Dispatch(view.tileViews);
	}

	private void LoadMap(LevelObject levelObject)
	{
		view.Clear();

		// Saved tiles are matched by ID to tile objects already in the scene. Saved tiles with no
		// matching object are skipped, and if several objects share an ID, the last one found
		// wins.
		EditorTileView[] fullList = Object.FindObjectsOfType<EditorTileView>();

		foreach(SerializedTile serializedTile in levelObject.tiles)
		{
			EditorTileView tileView = null;

			foreach (EditorTileView candidate in fullList)
			{
				if(candidate.id == serializedTile.id)
				{
					tileView = candidate;
				}
			}

			if(tileView != null)
			{
				tileView.connections = serializedTile.connections;
				tileView.tipExistant = serializedTile.tipExistent;

				tileView.RefreshGraphics();

				view.AddTile(tileView, tileView.id);
			}
		}

		// Trails are rebuilt only after every tile is in the view, because each trail looks up its
		// target tile by ID in the view's dictionary.
		view.RefreshAllTrails();
	}

	private void OnEditorTileSelected(int id)
	{
		view.EditorTileSelected(id);
	}

	private void DestroyMapView()
	{
		Object.Destroy(view.gameObject);
	}

	private void Initialize()
	{
		int i = 0;

		EditorTileView[] source = Object.FindObjectsOfType<EditorTileView>();

		// The first pass finds one past the highest ID in use, so tiles with ID -1 get numbers
		// that cannot clash. For example, IDs 0, 3 and -1 give the unnumbered tile ID 4.
		foreach(var tileView in source)
		{
			i = Mathf.Max(i, tileView.id + 1);
		}

		foreach(var tileView in source)
		{
			if(tileView.id == -1)
			{
				tileView.id = i++;
			}

			view.AddTile(tileView, tileView.id);
		}
	}

	public override void OnRemove()
	{
		createMapViewSignal.RemoveListener(Initialize);

		createMapClickedSignal.RemoveListener(CreateMapModel);
		playCurrentMapClickedSignal.RemoveListener(DestroyMapView);
		loadMapClickedSignal.RemoveListener(LoadMap);

		editorTileSelectedSignal.RemoveListener(OnEditorTileSelected);
	}
}
