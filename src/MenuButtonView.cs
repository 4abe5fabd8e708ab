/*
 * A menu button that tweens its image color in or out and plays a press-and-spin animation. Press
 * handling runs only while the button is interactable. InvertColorAndHide fades the image to
 * transparent and turns off interactable and raycastTarget. SetColorAndShow turns raycastTarget
 * back on but leaves interactable unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class MenuButtonView : ButtonView, IPointerDownHandler, IPointerUpHandler
{
    public bool on;

    [SerializeField]
    public Image image;

    public void SetColorAndShow(Color color, bool instantenous = false)
    {
        image.raycastTarget = true;
        // Kills any running color tween so an earlier fade cannot overwrite the new color.
        image.DOKill();
        if (instantenous)
        {
            image.color = color;
        }
        else
        {
            image.DOColor(color, AnimationConstants.TRANSITION_DURATION);
        }
    }

    public void InvertColorAndHide(Color color)
    {
        Color newColor = color;
        newColor.a = 0;
        button.interactable = false;
        image.raycastTarget = false;
        image.DOKill();
        image.DOColor(newColor, AnimationConstants.INVERT_DURATION);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (button.interactable)
        {
            // Completing rather than only killing earlier transform tweens leaves scale and
            // rotation at their end values before the new tween starts.
            transform.DOKill(true);
            transform.DOScale(1.5f * Vector3.one, 0.05f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (button.interactable)
        {
            transform.DOKill(true);
            transform.localRotation = Quaternion.identity;
            transform.DOScale(Vector3.one, 0.2f);
            // Rotation is reset first so each spin goes from 0 to -90 degrees. The button is
            // disabled for the 0.4 second spin and re-enabled when the spin ends.
            transform.DOLocalRotate(-90 * Vector3.forward, 0.4f).OnStart(deactivateMenuButton).OnComplete(reactivateMenuButton);
        }
    }

    void deactivateMenuButton()
    {
        button.interactable = false;
    }

    void reactivateMenuButton()
    {
        button.interactable = true;
    }
}
