/*
 * Shows a background sprite sized to fill the main camera's view and swaps it either at once or
 * through a shader transition that tweens the material's "_Fill" from its current value to 1 while
 * the new texture sits in "_Texture2". When the tween ends, the fill resets, the saved sprite is
 * committed and AnimationCompleted fires. It also spawns and destroys a particle system instance
 * from a prefab.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

public class BackgroundView : View
{
    private Transform transform;

    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private ParticleSystem particlesPrefab;

    private ParticleSystem particles;
    private Material materialCopy;

    public UnityAction AnimationCompleted;

    private Sprite savedSprite;

    protected override void Awake()
    {
        base.Awake();

        transform = GetComponent<Transform>();

        // orthographicSize is half the view height, so a size of 5 at aspect 1.6 gives a 16 by 10
        // sprite.
        spriteRenderer.size = new Vector2(Camera.main.orthographicSize * Camera.main.aspect * 2f, Camera.main.orthographicSize * 2);

        // Reading renderer.material gives this renderer its own material instance, so tweens don't
        // alter the shared asset.
        materialCopy = spriteRenderer.material;
    }

    private void OnAnimationCompleted()
    {
        spriteRenderer.DOKill();
        materialCopy.DOKill();
        materialCopy.SetFloat("_Fill", 0f);
        spriteRenderer.sprite = savedSprite;
        AnimationCompleted?.Invoke();
    }

    public void StartBackgroundAnim()
    {
        // StopBackgroundAnim needs an instance already created here.
        if (particles != null && particles.IsAlive())
            StopBackgroundAnim();
        particles = Instantiate(particlesPrefab, transform);
        particles.Play();
    }

    public void StopBackgroundAnim()
    {
        particles.Stop();
        Destroy(particles.gameObject);
    }

    public void SetGraphics(Sprite sprite, bool instantenous = false)
    {
        if (instantenous)
        {
            spriteRenderer.sprite = sprite;
            return;
        }

        savedSprite = sprite;
        // Killing running tweens first lets a new transition replace an unfinished one, whose
        // completion callback then never runs.
        spriteRenderer.DOKill();
        materialCopy.DOKill();
        materialCopy.SetTexture("_Texture2", sprite.texture);
        materialCopy.DOFloat(1f, "_Fill", AnimationConstants.TRANSITION_DURATION)
            .OnComplete(OnAnimationCompleted);
    }
}
