/*
 * Resizes this RectTransform on the chosen axes to the child's size plus padding, with minSize as
 * a floor. It also runs in edit mode. It writes only when the child size, padding or minimum
 * differs from the values cached at the last write.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FitToRectTransform : MonoBehaviour
{
	[SerializeField]
	private RectTransform child;

	[SerializeField]
	private bool horizontal;

	[SerializeField]
	private bool vertical;

	[SerializeField]
	private Vector2 padding;

	[SerializeField]
	private Vector2 minSize;

	private RectTransform mRectTransform;

	private Vector2 cachedSize;

	private Vector2 cachedPadding;

	private Vector2 cachedMinSize;

	/// <summary>
	/// Update relies on this cached component, so the object must have a RectTransform.
	/// </summary>
	private void Awake()
	{
		mRectTransform = GetComponent<RectTransform>();
	}

	private void Update()
	{
		if (child == null)
		{
			return;
		}

		Vector2 size = child.rect.size;
		// The cached values start at zero. If the child size, padding and minimum are all zero,
		// nothing is written until one of them changes.
		if (size != cachedSize || padding != cachedPadding || minSize != cachedMinSize)
		{
			if (horizontal)
			{
				// For example, child width 120, padding.x 20 and minSize.x 200 give max(200, 140)
				// = 200.
				mRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Max(minSize.x, (size.x + padding.x)));
			}
			if (vertical)
			{
				mRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Max(minSize.y, (size.y + padding.y)));
			}
			// The cache is updated even when neither axis is enabled, so no resize happens until a
			// value changes again.
			cachedSize = size;
			cachedPadding = padding;
			cachedMinSize = minSize;
		}
	}
}
