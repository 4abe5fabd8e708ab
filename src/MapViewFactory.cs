/*
 * Instantiates the map view under a parent. When the content plus its minimum margins does not fit
 * inside the main orthographic camera's view, it scales the view down uniformly in X and Y until
 * the tighter axis fits.
 */
using UnityEngine;

public class MapViewFactory : MonoBehaviour
{
	[SerializeField]
	private MapView mapViewPrefab = null;
	[SerializeField]
	private float minimumMarginX = 0f;
	[SerializeField]
	private float minimumMarginY = 0f;

	public MapView CreateMapView(Transform parent, Vector2 contentSize)
	{
		MapView mapView = Instantiate(mapViewPrefab, parent);

		// determine resized map content size
		float cameraHeight = Camera.main.orthographicSize * 2;
		float cameraWidth = cameraHeight * Camera.main.aspect;

		if (contentSize.x + minimumMarginX > cameraWidth || contentSize.y + minimumMarginY > cameraHeight)
		{
			// calculate the scale factor
			float overflow, contentSizeMultiplicator;
			// Picks the axis with less free space, which is the more negative value. For example,
			// a camera width of 10, marginX 1 and content x 12 leave -3; a camera height of 8,
			// marginY 1 and content y 8 leave -1. Width wins, so overflow is 3 and the factor is 1
			// - 3/12 = 0.75, making the width 9, which with its margin fills exactly 10.
			if ((cameraWidth - minimumMarginX - contentSize.x) < (cameraHeight - minimumMarginY - contentSize.y))
			{
				overflow = Mathf.Abs(cameraWidth - minimumMarginX - contentSize.x);
				contentSizeMultiplicator = 1f - (overflow / contentSize.x);
			}
			else
			{
				overflow = Mathf.Abs(cameraHeight - minimumMarginY - contentSize.y);
				contentSizeMultiplicator = 1f - (overflow / contentSize.y);
			}

			mapView.transform.localScale = new Vector3(contentSizeMultiplicator, contentSizeMultiplicator, 1f);
		}

		return mapView;
	}
}
