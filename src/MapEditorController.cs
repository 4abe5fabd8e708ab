/*
 * Turns editor actions into signals and tracks the level asset being edited, with its ID and name.
 * Play, Save, Load and SaveHints all need currentLoadedLevel and log an error without it, though
 * Play and Save still send the create signal first. Clear destroys every tile object in the scene,
 * and LoadWithoutPlayMode does the same when a level is set.
 */
using System;
using UnityEngine;

public class MapEditorController : Singleton<MapEditorController>
{
	public const string LEVEL_DIR = "Assets/Resources/CustomLevels/";

	[HideInInspector]
	public int levelID;

	[HideInInspector]
	public LevelObject currentLoadedLevel;

	public GameObject tilePrefab;

	[HideInInspector]
	public bool playMode;

	public MapEditorParameters parameters;

	[HideInInspector]
	public string levelName = "level";

	[Inject]
	public CreateMapClickedSignal createMapClickedSignal { get; set; }

	[Inject]
	public PlayCurrentMapClickedSignal playCurrentMapClickedSignal { get; set; }

	[Inject]
	public LoadMapClickedSignal loadMapClickedSignal { get; set; }

	[Inject]
	public SaveHintsClickedSignal saveHintsClickedSignal { get; set; }

	private void Create()
	{
		createMapClickedSignal.Dispatch();
	}

	public void Play()
	{
		playMode = true;

		Create();

		Camera.main.orthographicSize = 5;

		if (currentLoadedLevel == null)
		{
			Debug.LogError("No level specified.");
		}
		else
		{
			playCurrentMapClickedSignal.Dispatch();
		}
	}

	public void SaveHints()
	{
		if (currentLoadedLevel == null)
		{
			Debug.LogError("No level specified.");
		}
		else
		{
			saveHintsClickedSignal.Dispatch();
		}
	}

	public void Save()
	{
		Create();

		if (currentLoadedLevel == null)
		{
			Debug.LogError("No level specified.");
		}
		else
		{
			if(this.levelName == string.Empty)
			{
				// An empty name is replaced by the current time, written as two-digit year, month
				// and day, a dash, then hour and minute.
				this.levelName = string.Format("{0:yyMMdd-HHmm}", DateTime.Now);
			}

			currentLoadedLevel.name = this.levelName;
			currentLoadedLevel.id = this.levelID;
		}
	}

	public void Clear()
	{
		CleanScene();
		currentLoadedLevel = null;
	}

	public void Load()
	{
		if (currentLoadedLevel == null)
		{
			Debug.LogError("No level specified.");
		}
		else
		{
			levelID = currentLoadedLevel.id;
			levelName = currentLoadedLevel.name;

			// The level's ID and name are copied into the editor fields before the load signal, so
			// a later Save writes them back.
			loadMapClickedSignal.Dispatch(currentLoadedLevel);
		}
	}

	private void CleanScene()
	{
		EditorTileView[] sceneTiles = UnityEngine.Object.FindObjectsOfType<EditorTileView>();
		foreach (EditorTileView sceneTile in sceneTiles)
		{
			// DestroyImmediate removes the objects at once rather than at frame end, so a later
			// FindObjectsOfType no longer finds them.
			DestroyImmediate(sceneTile.gameObject);
		}
	}

	public void LoadWithoutPlayMode()
	{
		if (currentLoadedLevel == null)
		{
			Debug.LogError("No level specified.");
		}
		else
		{
			CleanScene();
		}
	}
}
