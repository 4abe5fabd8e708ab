/*
 * Holds one editor tile's ID, connection list, trail objects, tip flag and selection mode, and
 * colours its sprites from that state. A selection click moves the mode from None to Single or
 * Dual, or back to None. It then raises TileSelected, which the mediator turns into a signal.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

public class EditorTileView : View
{
	[SerializeField]
	private SpriteRenderer tileRenderer;

	[SerializeField]
	private SpriteRenderer tipRenderer;

	public UnityEngine.Events.UnityAction TileSelected;

	public List<TrailView> connectionViews;

	public List<ConnectionModel> connections;

	public bool tipExistant;

	public int id;

	public EditorSelectionMode selectionMode;

	private Transform _transform;

	public Transform rootTransform;

	protected override void Awake()
	{
		_transform = GetComponent<Transform>();
	}

	/// <summary>
	/// Returns the Transform cached in Awake, hiding the inherited property; it is null until Awake
	/// has run.
	/// </summary>
	public Transform transform { get { return _transform; } }

	public void Clear()
	{
		tipExistant = false;

		RefreshGraphics();
	}

	public bool HasConnection(int id)
	{
		foreach(ConnectionModel connection in connections)
		{
			if(connection.targetID == id)
			{
				return true;
			}
		}

		return false;
	}

	public void AddConnection(int id, bool disabledDueToOneSide)
	{
		connections.Add(new ConnectionModel(id, disabledDueToOneSide, false));
	}

	public void RemoveConnection(int id)
	{
		// Removes only the first link to that ID. Returning right after Remove stops the loop from
		// continuing over the changed list.
		foreach(ConnectionModel connection in connections)
		{
			if(connection.targetID == id)
			{
				connections.Remove(connection);
				return;
			}
		}
	}

	public void SpawnRemoveTip()
	{
		if (tipExistant)
		{
			tipExistant = false;
		}
		else
		{
			tipExistant = true;
		}

		RefreshGraphics();
	}

	public void RefreshGraphics()
	{
		if (tipExistant)
		{
			tipRenderer.color = Color.white;
		}
		else
		{
			// A fully transparent colour hides the tip sprite without disabling its renderer.
			tipRenderer.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		}
		switch (selectionMode)
		{
			case EditorSelectionMode.Dual:
				tileRenderer.color = Color.red;
				break;
			case EditorSelectionMode.Single:
				tileRenderer.color = Color.green;
				break;
			case EditorSelectionMode.None:
				tileRenderer.color = Color.white;
				break;
		}
	}


	public void OnTileSelected(bool single)
	{
		// A click on an already selected tile returns it to None, whichever button was used.
		if (selectionMode == EditorSelectionMode.None)
		{
			selectionMode = single ? EditorSelectionMode.Single : EditorSelectionMode.Dual;

			RefreshGraphics();
		}
		else
		{
			selectionMode = EditorSelectionMode.None;
			RefreshGraphics();
		}

		if (TileSelected != null)
		{
			TileSelected();
		}
	}

	public void Deselect()
	{
		selectionMode = EditorSelectionMode.None;
		RefreshGraphics();
	}
}
