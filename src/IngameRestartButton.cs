/*
 * Restart button view with press feedback, active only while interactable: a press grows it to
 * 1.25 scale in 0.05 s, and a release shrinks it back to 1 while spinning it 360 degrees around
 * local z over 0.35 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IngameRestartButton : ButtonView, IPointerDownHandler, IPointerUpHandler {

    public void OnPointerDown(PointerEventData eventData) {
        if (button.interactable) {
            transform.DOKill(true);
            transform.DOScale(1.25f * Vector3.one, 0.05f);
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (button.interactable) {
            transform.DOKill(true);
            transform.localRotation = Quaternion.identity;
            transform.DOScale(Vector3.one, 0.35f);
            transform.DORotate(360f * Vector3.forward, 0.35f, RotateMode.LocalAxisAdd);
        }
    }
}
