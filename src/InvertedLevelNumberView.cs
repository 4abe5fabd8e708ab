/*
 * Shows a zero-based level number as one-based text with a leading '#', and tweens its color using
 * delays and durations from AnimationConstants.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;

[RequireComponent(typeof(Text))]
public class InvertedLevelNumberView : View
{
    Text text;

    protected override void Awake()
    {
        base.Awake();

        text = GetComponent<Text>();
    }

    public void SetText(int number)
    {
        // A number of 0 displays as "#1" and 4 as "#5".
        text.text = "#" + (number + 1);
    }

    public void SetColor(Color color, float alpha, bool instantenous = false)
    {
        Color newColor = color;
        newColor.a = alpha;
        // The animated path waits half the invert duration, then fades over half the transition
        // duration.
        if (instantenous)
            text.color = newColor;
        else
            text.DOColor(newColor, AnimationConstants.TRANSITION_DURATION / 2).SetDelay(AnimationConstants.INVERT_DURATION / 2);
    }

    public void InvertColor(Color color, float alpha)
    {
        Color newColor = color;
        newColor.a = alpha;
        text.DOColor(newColor, AnimationConstants.INVERT_DURATION / 2).SetDelay(AnimationConstants.INVERT_DURATION / 2);
    }
}
