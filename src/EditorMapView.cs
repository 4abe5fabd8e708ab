/*
 * Keeps the editor's tiles keyed by ID and turns pairs of tile clicks into connections drawn as
 * trail sprites. A first click remembers a tile, and clicking it again cancels. A click on another
 * tile then removes the link between the two if one exists, or adds one with a trail.
 * RefreshAllTrails destroys every trail and redraws them all from the tiles' connection lists.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

public class EditorMapView : View
{
	public EditorTileView firstSelected;

	[SerializeField]
	private Transform mTileViewContainer;

	public Dictionary<int, EditorTileView> tileViews { get; private set; }

	public TrailView trailViewPrefab;

	public TrailView trailViewOneSidePrefab;

	protected override void Awake()
	{
		base.Awake();

		tileViews = new Dictionary<int, EditorTileView>();
	}

	public void Clear()
	{
		tileViews.Clear();
	}

	public void AddTile(EditorTileView tile, int id)
	{
		tileViews[id] = tile;
	}

	/// <summary>
	/// Matches on each tile's own id field rather than the dictionary key, so it scans every entry
	/// and returns null when none match.
	/// </summary>
	public EditorTileView GetTile(int id)
	{
		foreach (var keyValuePair in tileViews)
		{ 
			if (keyValuePair.Value.id == id)
			{
				return keyValuePair.Value;
			}
		}

		return null;
	}

	public void EditorTileSelected(int id)
	{
		EditorTileView selectedTile = tileViews[id];

		if (selectedTile == firstSelected)
		{ 
			firstSelected = null;
			return;
		}

		if (firstSelected == null)
		{
			firstSelected = selectedTile;
		}
		else
		{
			HandleDuoSelection(firstSelected, selectedTile);
		}
	}

	public void RefreshAllTrails()
	{
		foreach(var tileView in tileViews)
		{
			foreach(var connectionView in tileView.Value.connectionViews)
			{
				DestroyImmediate(connectionView.gameObject);
			}

			tileView.Value.connectionViews.Clear();
		}

		foreach (var tileView in tileViews)
		{
			foreach (var connection in tileView.Value.connections)
			{
				// A link flagged as disabled is skipped here; the trail for that pair is drawn
				// from the other tile instead.
				if(connection.disabledDueToOneSide)
				{
					continue;
				}

				EditorTileView targetTileView = tileViews[connection.targetID];

				bool createNew = true;

				// A trail found among the target's children that points back at this tile means
				// the pair was already drawn from the other side, so no second trail is made.
				foreach(TrailView trailView in targetTileView.GetComponentsInChildren<TrailView>())
				{
					if(trailView.targetTileID == tileView.Value.id)
					{
						createNew = false;
						break;
					}
				}

				if(createNew)
				{
					// A pair gets a trail only if the target lists a link back to this tile. The
					// dual prefab is used unless that reverse link is disabled.
					foreach(var reverseConnection in targetTileView.connections)
					{
						if(reverseConnection.targetID == tileView.Value.id)
						{
							CreateTrailView(tileView.Value, targetTileView, !reverseConnection.disabledDueToOneSide);
							break;
						}
					}
				}
			}
		}
	}

	private void HandleDuoSelection(EditorTileView first, EditorTileView second)
	{
		if (first.HasConnection(second.id))
		{
			foreach (var trailView in first.connectionViews)
			{
				if (trailView.targetTileID == second.id)
				{
					first.connectionViews.Remove(trailView);
					GameObject.Destroy(trailView.gameObject);
					break;
				}
			}

			first.RemoveConnection(second.id);

			if (second.HasConnection(first.id))
			{
				foreach (var trailView in second.connectionViews)
				{
					if (trailView.targetTileID == first.id)
					{
						second.connectionViews.Remove(trailView);
						GameObject.Destroy(trailView.gameObject);
						break;
					}
				}

				second.RemoveConnection(first.id);
			}
		}
		else
		{
			// The link from first to second is always enabled. The link back to first is disabled
			// when first was picked in Single mode, which makes the pair one-way and selects the
			// one-side trail.
			first.AddConnection(second.id, false);

			CreateTrailView(first, second, first.selectionMode == EditorSelectionMode.Dual);

			second.AddConnection(first.id, first.selectionMode == EditorSelectionMode.Single);
		}

		first.Deselect();
		second.Deselect();

		firstSelected = null;
	}

	private void CreateTrailView(EditorTileView from, EditorTileView to, bool dual)
	{
		// The trail is parented under the source tile's root. It is stretched to the distance
		// between the two tiles' local positions and rotated by the negated vector angle so it
		// points at the target.
		TrailView trailView = GameObject.Instantiate<TrailView>(dual ? trailViewPrefab : trailViewOneSidePrefab, from.rootTransform);

		trailView.Initialize(new Color(1.0f, 1.0f, 1.0f, 0.4f), to.id, false, !dual);
		from.connectionViews.Add(trailView);

		Vector2 dst = to.transform.localPosition - from.transform.localPosition;

		trailView.SetTrailSize(trailView.spriteRenderer.size.x, dst.magnitude);
		trailView.transform.rotation = Quaternion.Euler(0, 0, -DegAngle.GetVectorAngle(dst).val);
	}

	public Transform tileViewContainer { get { return mTileViewContainer; } }
}
