/*
 * A button view with an image tint and a lock that honours a per-button setting.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class UIButtonView : ButtonView
{
    [SerializeField] Image image;
    [SerializeField] bool lockInteractable;
    public bool usesBackgroundColor;

    public void Lock()
    {
        button.interactable = false;
    }

    public void Unlock()
    {
        // With lockInteractable set, Unlock does nothing, so a button disabled by Lock stays
        // disabled.
        if (!lockInteractable)
        {
            button.interactable = true;
        }
    }

    public void SetColor(Color color, bool instantenous = false)
    {
        var c = color;
        // Only the RGB changes and the image's alpha is kept; InvertColor does the same over a
        // different duration.
        c.a = image.color.a;

        if (instantenous)
        {
            image.color = c;
        }
        else
        {
            image.DOColor(c, AnimationConstants.TRANSITION_DURATION);
        } 
    }

    public void InvertColor(Color color)
    {      
        var c = color;
        c.a = image.color.a;
        image.DOColor(c, AnimationConstants.INVERT_DURATION);
    }
}
