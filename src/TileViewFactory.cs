/*
 * Builds tile, tip, hint and fixed-trail views under the given parents, using the injected color
 * provider for tints. Tiles and tips are placed by FindFinalPosition, which shifts model positions
 * so the map content is centred on the container's origin. Every tile and tip starts with tile
 * color 1.
 */
using UnityEngine;
using DG.Tweening;

public class TileViewFactory : MonoBehaviour
{
	[SerializeField]
	private TileView tileViewPrefab = null;
	[SerializeField]
	private TipView tipViewPrefab = null;
	[SerializeField]
	private HintView hintViewPrefab = null;
	[SerializeField]
	private TrailView trailViewPrefab = null;
	[SerializeField]
	private TrailView singleTrailViewPrefab = null;

	[Inject]
	public ColorConfigProvider colorConfigProvider { get; set; }

	public TileView CreateTileView(TileModel tileModel, Transform container, MapModel mapModel)
	{
		TileView tileView = Instantiate(tileViewPrefab, container);
		tileView.transform.localPosition = FindFinalPosition(tileModel.position, mapModel);
		tileView.Initialize(tileModel.id, colorConfigProvider.GetTileColor(1));

		return tileView;
	}

	public TipView CreateTipView(Vector2 position, int id, TileView tileView, Transform container, MapModel mapModel)
	{
		TipView tipView = Instantiate(tipViewPrefab, container);
		tipView.transform.localPosition = FindFinalPosition(position, mapModel);
		tipView.Initialize(id, colorConfigProvider.GetTileColor(1), tileView, Vector2.one, false);

		return tipView;
	}

	public HintView CreateHintView(Transform container)
	{
		return Instantiate(hintViewPrefab, container);
	}

	public TrailView CreateFixedTrailViews(TileView from, TileView to, bool single)
	{
		// Fixed trails are white at 0.4 alpha, parented to the source tile's root and nested in it
		// so the tile fades them. Their length is the distance between the two tiles and their
		// rotation is the negated angle of the from-to vector.
		TrailView trail = Instantiate(single ? singleTrailViewPrefab : trailViewPrefab, from.rootTransform);
		trail.Initialize(new Color(1, 1, 1, 0.4f), to.id, true, single);
		from.NestTrailView(trail);
		Vector2 vector = to.transform.localPosition - from.transform.localPosition;

		trail.SetTrailSize(trail.spriteRenderer.size.x, vector.magnitude);
		trail.SetRotation(-DegAngle.GetVectorAngle(vector).val);

		return trail;
	}

	private Vector2 FindFinalPosition(Vector2 position, MapModel mapModel)
	{
		Tuple<Vector2, Vector2> sizeAndShift = mapModel.FindRealContentSizeAndShift();
		Vector2 realContentSize = sizeAndShift.first;
		Vector2 shift = sizeAndShift.second;
		// Subtracts the shift and half the content size. For example, content (6,4), shift (1,0)
		// and position (1,0) give (1-1-3, 0-0-2) = (-3,-2).
		return new Vector2(position.x - shift.x - realContentSize.x / 2, position.y - shift.y - realContentSize.y / 2);
	}

	public Vector2 GetContentSizeInWorldUnits(MapModel mapModel, float scale)
	{
		return mapModel.FindRealContentSizeAndShift().first;
	}
}
