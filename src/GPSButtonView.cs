/*
 * Shows an on sprite or an off sprite; setting on stores the value and swaps the image sprite to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPSButtonView : ButtonView
{
	[SerializeField]
	Image image;

	[SerializeField]
	Sprite onSprite;

	[SerializeField]
	Sprite offSprite;

	bool mON = false;

	public bool on
	{
		get { return mON; }
		set
		{
			mON = value;

			if (value)
			{
				image.sprite = onSprite;
			}
			else
			{
				image.sprite = offSprite;
			}
		}
	}
}
