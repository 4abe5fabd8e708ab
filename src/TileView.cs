/*
 * Drives one map tile's visuals: its tint, fades, first-tile marker, win effects and the trail
 * views that run from this tile to others. Awake caches the transform, creates the trail list and
 * routes taps from the TileCallbackHandler into UserTap until Lock is called. Initialize must run
 * before Spawn, because its instant FadeOut stores each sprite's starting alpha, and FadeIn later
 * tweens back to that alpha. Trails are pooled per tile and found by target tile ID and fixed
 * flag.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using strange.extensions.mediation.impl;
using UnityEngine.Assertions;

public class TileView : View
{
	[SerializeField]
	private SpriteRenderer emptySprite = null;
	[SerializeField]
	private Transform emptySpriteTransform = null;
	/// <summary>
	/// Holds the alpha the empty sprite had at its last instant fade-out, which FadeIn restores. It
	/// stays 0 until such a fade-out has run.
	/// </summary>
	private float emptySpriteDefaultAlpha = 0;
	[SerializeField]
	private SpriteRenderer firstTileSprite = null;
	[SerializeField]
	private SpriteRenderer filledSprite = null;
	[SerializeField]
	private Transform filledSpriteTransform = null;
	private float filledSpriteDefaultAlpha = 0;
	[SerializeField]
	private TrailView trailViewPrefab = null;
	[SerializeField]
	private TrailView oneSideTrailViewPrefab = null;
	[SerializeField]
	private Collider2D collider2D = null;
	[SerializeField]
	private SpriteRenderer winSprite = null;
	[SerializeField]
	private Transform winTransform = null;
	[SerializeField]
	private TileCallbackHandler callbackHandler = null;
	[SerializeField]
	private ParticleSystem particlesPrefab = null;
	[SerializeField]
	private Transform shadowTransform = null;

	public int id { get; private set; }
	public Transform rootTransform = null;
	/// <summary>
	/// Hides Component.transform and is filled in Awake from GetComponent.
	/// </summary>
	public Transform transform { get; private set; }
	public UnityAction<int> OnRaycastHit = null;
	public UnityAction UserTap = null;
	public UnityAction PlayWinSound = null;
	public UnityAction PlayOnSound = null;
	public UnityAction PlayUndoSound = null;
	/// <summary>
	/// Holds every trail this tile owns, both pooled and nested ones, and FadeOut fades all of
	/// them.
	/// </summary>
	public List<TrailView> trails { get; private set; }
	public List<TileView> connections { get; private set; }
	public Color color => filledSprite.color;

	/// <summary>
	/// Lock sets this flag and nothing here clears it; while it is true, taps are ignored.
	/// </summary>
	private bool locked = false;

	protected override void Awake()
	{
		base.Awake();

		transform = GetComponent<Transform>();

		trails = new List<TrailView>();

		callbackHandler.OnTap += OnTap;
	}

	public void Initialize(int id, Color color)
	{
		this.id = id;

		emptySprite.color = color;
		filledSprite.color = color;

		FadeOut(0f, Ease.Unset, true);
	}

	public void InitializeConnections(List<TileView> connections)
	{
		this.connections = connections;
	}

	#region UserInput

	private void OnTap()
	{
		if (UserTap != null
			&& locked == false)
		{
			UserTap();
		}
	}

	public void Lock()
	{
		locked = true;
	}

    #endregion

	#region Animations

	public float FadeIn(float duration, Ease ease)
	{
		DOTween.Kill(emptySprite);

		emptySprite.DOFade(emptySpriteDefaultAlpha, duration).SetEase(ease);

		DOTween.Kill(filledSprite);

		filledSprite.DOFade(filledSpriteDefaultAlpha, duration).SetEase(ease);

		return 0;
	}

	public float Spawn()
	{
		return FadeIn(AnimationConstants.TRANSITION_DURATION, Ease.InOutSine);
	}

	public void DisableCollider()
	{
		collider2D.enabled = false;
	}

	public void EnableCollider()
	{
		collider2D.enabled = true;
	}

	public TrailView GetEmptyTrailView(int targetTileID, Color color, bool fixd, bool oneSide)
	{
		// find ready trail view
		TrailView foundTrailView = null;
		// Reuses the first ready trail whose one-sided flag matches, so a one-sided trail never
		// stands in for a two-sided one. Otherwise it instantiates a new trail from the matching
		// prefab under rootTransform and pools it.
		foreach (TrailView trail in trails)
		{
			if (trail.isReady && trail.oneSide == oneSide)
			{
				foundTrailView = trail;
				break;
			}
		}

		// create new trail view if not found
		if (foundTrailView == null)
		{
			foundTrailView = Instantiate(oneSide ? oneSideTrailViewPrefab : trailViewPrefab, rootTransform);
			trails.Add(foundTrailView);
		}

		foundTrailView.Initialize(color, targetTileID, fixd, oneSide);

		return foundTrailView;
	}

	public TrailView CloneTrailView(int targetTileID, bool fromFixd, bool toFixd)
	{
		// Requires an existing trail to targetTileID with a fixd value equal to fromFixd. The copy
		// keeps that trail's color, side mode, rotation and sprite sizes but points at the new
		// target with toFixd.
		TrailView existingTrail = GetExistingTrailView(targetTileID, fromFixd);
		TrailView newTrail = Instantiate(existingTrail.oneSide ? oneSideTrailViewPrefab : trailViewPrefab, rootTransform);
		trails.Add(newTrail);

		newTrail.Initialize(existingTrail.spriteRenderer.color, targetTileID, toFixd, existingTrail.oneSide);
		newTrail.transform.rotation = existingTrail.transform.rotation;
		newTrail.spriteRenderer.size = existingTrail.spriteRenderer.size;
		newTrail.spriteRendererShadow.size = existingTrail.spriteRendererShadow.size;

		return newTrail;
	}

	public TrailView GetExistingTrailView(int targetTileID, bool fixd)
	{
		foreach (TrailView trail in trails)
		{
			// Returns the first match in list order, or null when no trail matches.
			if (trail.targetTileID == targetTileID && trail.fixd == fixd)
			{
				return trail;
			}
		}

		return null;
	}

	public void NestTrailView(TrailView trail)
	{
		trails.Add(trail);
	}

	public void EnableFirstTile()
	{
		DOTween.Kill(firstTileSprite);
		firstTileSprite.DOFade(0.65f, 0.1f);
	}

	public void DisableFirstTile()
	{
		DOTween.Kill(firstTileSprite);
		firstTileSprite.DOFade(0, 0.1f);
	}

	public float AnimateWin(Color color, bool animateParticles)
	{
		DOTween.Kill(winTransform);
		DOTween.Kill(winSprite);
		DOTween.Kill(filledSprite);

		// The kills above leave each property wherever its old tween stopped, so the scale is
		// reset to one and every win pulse starts from the same size.
		winTransform.transform.localScale = Vector3.one;

		// The scale grows to 2.5 over TILE_WIN_DURATION and snaps back to one when done. In the
		// same time the win sprite fades to transparent, while the filled sprite takes the win
		// color in half that time.
		winTransform.DOScale(2.5f, AnimationConstants.TILE_WIN_DURATION).SetEase(Ease.OutSine).OnComplete(() =>
		{
			winTransform.localScale = Vector3.one;
		});

		winSprite.color = color;
		winSprite.DOColor(new Color(color.r, color.g, color.b, 0), AnimationConstants.TILE_WIN_DURATION);
		filledSprite.DOColor(color, AnimationConstants.TILE_WIN_DURATION / 2);

		if (animateParticles)
		{
			ParticleSystem newParticles = Instantiate(particlesPrefab, rootTransform);
			ParticleSystem.ColorOverLifetimeModule colorOverLifetime = newParticles.colorOverLifetime;
			// Particles shift from the win color to white, and from opaque to transparent, over
			// their lifetime.
			Gradient gradient = new Gradient();
			gradient.SetKeys(
				new GradientColorKey[] { new GradientColorKey(color, 0.0f), new GradientColorKey(Color.white, 1.0f) },
				new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(0.0f, 1.0f) }
			);
			colorOverLifetime.color = gradient;
			newParticles.Play();
		}

		if (PlayWinSound != null)
		{
			PlayWinSound();
		}

		return 0.02f;
	}

	public float Colorize(bool instantenous, bool disableFirstTile, bool undo)
	{
		// Passing true completes the running tweens, so earlier fades and pulses land at their end
		// values first. The scale captured below is therefore the settled one, not a value from
		// mid-pulse.
		DOTween.Kill(emptySprite, true);
		DOTween.Kill(filledSprite, true);
		DOTween.Kill(filledSpriteTransform, true);
		DOTween.Kill(emptySpriteTransform, true);

		Color emptySpriteColor = emptySprite.color;
		emptySpriteColor.a = 1;
		emptySprite.color = emptySpriteColor;

		Vector3 emptySpriteTransformScale = emptySpriteTransform.localScale;

		if (instantenous == false)
		{
			// The empty sprite pulses up to a scale of 3 while fading out, then returns to the
			// captured scale. With instantenous set there is no pulse and the fade takes zero
			// time.
			emptySpriteTransform.DOScale(3f, AnimationConstants.TILE_COLOR_DURATION).SetEase(Ease.OutSine).OnComplete(() =>
			{
				emptySpriteTransform.localScale = emptySpriteTransformScale;
			});
		}

		emptySprite.DOFade(0, instantenous ? 0 : AnimationConstants.TILE_COLOR_DURATION);


		if (disableFirstTile)
		{
			DisableFirstTile();
		}

		// Only one of the undo or on sounds plays, chosen by undo, and only if its delegate is
		// set.
		if (undo == true && PlayUndoSound != null)
		{
			PlayUndoSound();
		}
		else if (undo == false && PlayOnSound != null)
		{
			PlayOnSound();
		}


		return 0;
	}

	public void FadeOut(float duration, Ease ease, bool instantenous = false)
	{
		DOTween.Kill(emptySprite);

		if (instantenous)
		{
			// The alpha is stored before it is zeroed so FadeIn can restore it; a tweened fade
			// leaves the stored value unchanged.
			emptySpriteDefaultAlpha = emptySprite.color.a;
			Color spriteColor = emptySprite.color;
			spriteColor.a = 0;
			emptySprite.color = spriteColor;
		}
		else
		{
			emptySprite.DOFade(0, duration).SetEase(ease);
		}

		DOTween.Kill(filledSprite);

		if (instantenous)
		{
			filledSpriteDefaultAlpha = filledSprite.color.a;
			Color spriteColor = filledSprite.color;
			spriteColor.a = 0;
			filledSprite.color = spriteColor;
		}
		else
		{
			filledSprite.DOFade(0, duration).SetEase(ease);
		}
			
		DOTween.Kill(firstTileSprite);

		if (instantenous)
		{
			Color spriteColor = firstTileSprite.color;
			spriteColor.a = 0;
			firstTileSprite.color = spriteColor;
		}
		else
		{
			firstTileSprite.DOFade(0, duration).SetEase(ease);
		}

		// The instant flag is not passed on, so trails always get a tweened fade with the given
		// duration and ease.
		foreach (TrailView trail in trails)
		{
			trail.FadeOut(duration, ease);
		}
	}

	public void RaycastHit()
	{
		if (OnRaycastHit != null)
		{
			OnRaycastHit(id);
		}
	}

	/// <summary>
	/// Unsubscribes from the handler so its taps no longer reach this view. The null check covers a
	/// handler that is unset or already destroyed.
	/// </summary>
	protected override void OnDestroy()
	{
		if (callbackHandler != null)
		{
			callbackHandler.OnTap -= OnTap;
		}

		base.OnDestroy();
	}

    #endregion
}
