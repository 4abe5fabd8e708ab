/*
 * Shows the remove-ads button in one of two states, swapping its sprite and allowing clicks only
 * while on is true.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class RemoveAdsButton : ButtonView
{
    [SerializeField] Sprite onSprite;
    [SerializeField] Sprite ofSprite;
    [SerializeField] Image image;

    bool mOn;

    public bool on
    {
        get { return mOn; }
        // The setter updates the sprite and interactable together, so the two never disagree.
        set
        {
            mOn = value;

            if (mOn)
            {
                this.button.interactable = true;
                image.sprite = onSprite;
            }
            else
            {
                this.button.interactable = false;
                image.sprite = ofSprite;
            }

        }
    }
}
