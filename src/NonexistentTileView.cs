/*
 * Fades a placeholder sprite. Initialize hides it at once, Spawn fades it in to 0.75 alpha over
 * the shared transition duration, and FadeOut takes it back to zero.
 */
using DG.Tweening;
using UnityEngine;
using strange.extensions.mediation.impl;

public class NonexistentTileView : View
{
	[SerializeField]
	private SpriteRenderer spriteRenderer = null;

	public void Initialize()
	{
		FadeOut(0f, Ease.Unset, true);
	}

	public void FadeOut(float duration, Ease ease, bool instantenous = false)
	{
		// Killing any running tween on the renderer first stops an earlier fade from overriding
		// this one.
		DOTween.Kill(spriteRenderer);

		if (instantenous)
		{
			Color color = spriteRenderer.color;
			color.a = 0;
			spriteRenderer.color = color;
		}
		else
		{
			spriteRenderer.DOFade(0, duration).SetEase(ease);
		}
	}

	public float FadeIn(float duration, Ease ease)
	{
		DOTween.Kill(spriteRenderer);

		spriteRenderer.DOFade(0.75f, duration).SetEase(ease);

		return 0;
	}

	public float Spawn()
	{
		return FadeIn(AnimationConstants.TRANSITION_DURATION, Ease.InOutSine);
	}
}
