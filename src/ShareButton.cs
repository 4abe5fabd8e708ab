/*
 * Animates a share button with DOTween. Color tweens show or hide it and switch whether it accepts
 * clicks; a press scales it up, and the release scales it back with one full spin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ShareButton : ButtonView, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField]
	Image image;

	public void InvertColorAndShow(Color color)
	{
		button.interactable = true;
		image.raycastTarget = true;

		// Stops any running tweens on the image so they don't compete with the new color tween.
		image.DOKill();
		image.DOColor(color, AnimationConstants.INVERT_DURATION);
	}

	public void HideInstantly()
	{
		Color startColor = image.color;
		startColor.a = 0f;

		image.color = startColor;
	}

	public void Show()
	{
		image.DOKill();
		image.DOFade(1f, AnimationConstants.SCREENSHOT_TRANSIT_DURATION);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (button.interactable)
		{
			// Passing true completes running tweens first, so the new scale tween starts from
			// their end values.
			transform.DOKill(true);

			transform.DOScale(1.25f * Vector3.one, 0.05f);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (button.interactable)
		{
			transform.DOKill(true);

			transform.localRotation = Quaternion.identity;

			transform.DOScale(Vector3.one, 0.35f);

			transform.DORotate(360 * Vector3.forward, 0.35f, RotateMode.LocalAxisAdd);
		}
	}

	public void SetColorAndHide(Color color)
	{
		// Only alpha is zeroed, so the color still tweens toward the new RGB while the button
		// fades out.
		color.a = 0f;
		button.interactable = false;
		image.raycastTarget = false;

		image.DOKill();
		image.DOColor(color, AnimationConstants.TRANSITION_DURATION);
	}
}
