/*
 * Drives the logo's visibility through its image alpha. Hide fades it out with a tween, Show snaps
 * it fully opaque, and ChangeColor applies a new tint at alpha 0.
 */
using UnityEngine;
using UnityEngine.UI;
using BI.Ads;
using strange.extensions.mediation.impl;
using DG.Tweening;

[RequireComponent(typeof(Image))]
public class LogoView : View
{
    Image image;

    protected override void Awake()
    {
        base.Awake();

        image = GetComponent<Image>();
    }

    public void Hide()
    {
        image.DOFade(0, AnimationConstants.SCREENSHOT_TRANSIT_DURATION);
    }

    public void Show()
    {
        Color color = image.color;
        color.a = 1.0f;
        image.color = color;
    }

    /// <summary>
    /// After this call the logo stays invisible until Show is called.
    /// </summary>
    public void ChangeColor(Color color)
    {
        Color newColor = color;
        newColor.a = 0.0f;
        image.color = newColor;
    }
}
