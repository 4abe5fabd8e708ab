/*
 * Draws a stretchable line from a tile toward a target tile, with a shadow sprite kept the same
 * size. The line's length is its sprite's height, which SetTrailSize sets and SetRotation turns.
 * Deactivate returns it to a free state where isReady is true, and AnimateWin regrows it in Update
 * over TRAIL_WIN_TIME. Awake must run before Initialize, since it caches the renderer.
 */
using DG.Tweening;
using UnityEngine;

public class TrailView : strange.extensions.mediation.impl.View
{
    public SpriteRenderer spriteRenderer { get; private set; }
    public SpriteRenderer spriteRendererShadow;

    public Transform transform { get; private set; }
    public int targetTileID { get; set; }

    public bool oneSide { get; private set; }

    private float winSize;
    private bool animatingWin;
    private float timePassed;

    /// <summary>
    /// When true, Initialize hides the shadow.
    /// </summary>
    public bool fixd;

    protected override void Awake()
    {
        base.Awake();
        spriteRenderer = GetComponent<SpriteRenderer>();
        transform = GetComponent<Transform>();
        
    }

    public void Initialize(Color color, int targetTileID, bool fixd, bool oneSide)
    {
        spriteRenderer.color = color;
        this.targetTileID = targetTileID;
        this.fixd = fixd;
        spriteRendererShadow.gameObject.SetActive(!fixd);
        this.oneSide = oneSide;
        
    }

    /// <summary>
    /// Frees the trail for reuse: -1 makes isReady true, the colour becomes fully transparent
    /// default and the length drops to 0.
    /// </summary>
    public void Deactivate()
    {
        animatingWin = false;
        timePassed = 0;
        targetTileID = -1;
        spriteRenderer.color = default(Color);
        SetTrailSize(spriteRenderer.size.x, 0);
    }

    public bool isReady
    {
        get { return targetTileID == -1; }
    }

    public void FadeOut(float duration, Ease ease)
    {
        spriteRenderer.DOKill();
        spriteRenderer
            .DOFade(0.0f, duration)  
            .SetEase(ease);
        spriteRendererShadow.DOKill();
        spriteRendererShadow
            .DOFade(0.0f, duration)
            .SetEase(ease);
    }

    /// <summary>
    /// Records the current length, collapses the trail to zero and lets Update regrow it linearly;
    /// returns the duration for callers to wait on.
    /// </summary>
    public float AnimateWin(Color color)
    {
        spriteRenderer.DOKill();
        spriteRendererShadow.DOKill();
        winSize = spriteRenderer.size.y;
        SetTrailSize(spriteRenderer.size.x, 0);
        spriteRenderer.color = color;
        animatingWin = true;
        return AnimationConstants.TRAIL_WIN_TIME;
    }

    /// <summary>
    /// The shadow's size always follows the main sprite.
    /// </summary>
    public void SetTrailSize(float fX, float fY)
    {
        spriteRenderer.size = new Vector2(fX, fY);
        spriteRendererShadow.size = new Vector2(spriteRenderer.size.x, spriteRenderer.size.y);
    }

    /// <summary>
    /// Past ±90 degrees the shadow's x offset is made negative, and otherwise positive, so the
    /// shadow flips with the line's direction.
    /// </summary>
    public void SetRotation(float fZ)
    {
        transform.rotation = Quaternion.Euler(0, 0, fZ);
        var pos = (Vector2)spriteRendererShadow.gameObject.transform.localPosition;
        if (Mathf.Abs(fZ) > 90)
        {
            if (pos.x > 0)
            {
                pos.x *= -1;
                spriteRendererShadow.gameObject.transform.localPosition = pos;
            }
        }
        else
        {
            if (pos.x < 0)
            {
                pos.x = Mathf.Abs(pos.x);
                spriteRendererShadow.gameObject.transform.localPosition = pos;
            }
        }
    }

    private void Update()
    {
        if (animatingWin)
        {
            timePassed += Time.deltaTime;
            if (timePassed >= AnimationConstants.TRAIL_WIN_TIME)
            {
                animatingWin = false;
                SetTrailSize(spriteRenderer.size.x, winSize);
                timePassed = 0;
            }
            else
            {
                // Halfway through TRAIL_WIN_TIME, for example, the length is half of winSize.
                var current = Mathf.Lerp(0F, winSize, timePassed / AnimationConstants.TRAIL_WIN_TIME);
                SetTrailSize(spriteRenderer.size.x, current);
            }
        }
    }
}
