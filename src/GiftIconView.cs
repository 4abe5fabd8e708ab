/*
 * Tints the gift icon image, either instantly or with a tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class GiftIconView : View {

    [SerializeField]
    private Image image;
    
    public void SetColor(Color color, float alpha, bool instantenous = false) {
        // The caller's alpha replaces the color's own, so white with alpha 0.5 gives (1, 1, 1,
        // 0.5).
        Color newColor = color;
        newColor.a = alpha;

        if (instantenous) {
            image.color = newColor;
        }
        else {
            image.DOColor(newColor, AnimationConstants.TRANSITION_DURATION);
        }
    }

    public void InvertColor(Color color, float alpha) {
        Color newColor = color;
        newColor.a = alpha;

        // Same as a tweened SetColor, but with the invert duration.
        image.DOColor(newColor, AnimationConstants.INVERT_DURATION);
    }
}
