/*
 * A full-screen touch panel that reports taps as world positions and animates an overlay image.
 * covered fades the overlay and the pause text in or out, SetColor tweens the tint, and
 * SimulateScreenshot plays a white flash.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;

public class TouchPanelView : View, IPointerDownHandler
{
    public UnityAction<Vector2> Touched;

    [SerializeField] Image image;
    [SerializeField] Text pauseText;
    [SerializeField] float menuOpenedAlpha;
    [SerializeField] float screenshotAlpha;

    private bool mCovered;

    /// <summary>
    /// Mirrors the image's raycastTarget, which decides whether the panel receives pointer events
    /// and so whether Touched fires.
    /// </summary>
    public bool enabled
    {
        get { return image.raycastTarget; }
        set { image.raycastTarget = value; }
    }

    public bool covered
    {
        get { return mCovered; }
        set
        {
            mCovered = value;
            if (value)
            {
                Cover();
            }
            else
            {
                Uncover();
            }
        }
    }

    public void SetColor(Color color)
    {
        // Only the RGB changes, because the alpha is copied from the image and the overlay's
        // opacity stays as it is.
        var c = color;
        c.a = image.color.a;
        image.DOColor(c, AnimationConstants.TRANSITION_DURATION).SetEase(Ease.InCubic);
    }

    public void SimulateScreenshot()
    {
        // Running tweens are killed first, so the flash starts at screenshotAlpha and no earlier
        // fade overwrites it.
        image.DOKill();

        var c = Color.white;
        c.a = screenshotAlpha;
        image.color = c;
        image.DOFade(0, AnimationConstants.SCREENSHOT_TRANSIT_DURATION).SetEase(Ease.InFlash);
    }

    private void Cover()
    {
        image.DOKill();
        image.DOFade(menuOpenedAlpha, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutCubic);
        pauseText.DOFade(1, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutCubic);
    }

    private void Uncover()
    {
        image.DOKill();
        image.DOFade(0, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InCubic);
        pauseText.DOFade(0, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InCubic);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Touched != null)
        {
            // The press position, not the current one, is converted through the main camera.
            Touched(Camera.main.ScreenToWorldPoint(eventData.pressPosition));
        }
    }

}
