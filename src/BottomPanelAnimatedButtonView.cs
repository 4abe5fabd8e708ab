/*
 * Animates a bottom-panel button in and out and gives it press feedback. Awake records the
 * button's laid-out local position as the shown target, and the local position of a separate
 * marker transform as the hidden start. Show slides from start to target, fades the image in and
 * scales to 1, and Hide runs the reverse. Each waits its own serialized delay, so sibling buttons
 * can be staggered. The pointer handlers squash the button on press and spin it on release, but
 * only while it is interactable.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.EventSystems;

using DG.Tweening;
using strange.extensions.mediation.impl;

public class BottomPanelAnimatedButtonView : View, IPointerDownHandler, IPointerUpHandler
{
    private Vector3 targetPosition;

    [SerializeField]
    private Transform startingPositionTransform;

    [SerializeField]
    private Image image;

    private Vector3 startingPosition;

    [SerializeField]
    private Button mButton;

    /// <summary>
    /// When set, Show never turns interactable on, so after any Hide the button stays
    /// non-interactable.
    /// </summary>
    [SerializeField]
    private bool lockInteractable;

    [SerializeField]
    private float showDelay;

    [SerializeField]
    private float hideDelay;

    private Transform transform;

    public Button button {
        get {
            return mButton;
        }
    }

    protected override void Awake() {
        base.Awake();

        this.transform = GetComponent<Transform>();

        this.targetPosition = this.transform.localPosition;
        this.startingPosition = startingPositionTransform.localPosition;
    }

    public void Show() {
        if (!lockInteractable) {
            mButton.interactable = true;
		}

        image.raycastTarget = true;

        // Kills running tweens without completing them. Position is snapped next, but scale and
        // alpha continue from where they stopped: a Hide interrupted at scale 0.4 grows from 0.4
        // to 1.
        transform.DOKill();
        image.DOKill();

        transform.localPosition = startingPosition;

        transform.DOLocalMove(targetPosition, AnimationConstants.MENU_SHOW_DURATION)
            .SetEase(Ease.OutBack)
            .SetDelay(showDelay);

        image.DOFade(1.0f, AnimationConstants.MENU_SHOW_DURATION)
            .SetEase(Ease.OutBack)
            .SetDelay(showDelay);

        transform.DOScale(1.0f, AnimationConstants.MENU_SHOW_DURATION)
            .SetEase(Ease.OutBack)
            .SetDelay(showDelay);
    }

    public void Hide() {
        mButton.interactable = false;
        image.raycastTarget = false;

        transform.DOKill();
        image.DOKill();

        transform.localPosition = targetPosition;

        transform.DOLocalMove(startingPosition, AnimationConstants.MENU_HIDE_DURATION)
            .SetEase(Ease.InBack)
            .SetDelay(hideDelay);

        image.DOFade(0.0f, AnimationConstants.MENU_HIDE_DURATION)
            .SetEase(Ease.InBack)
            .SetDelay(hideDelay);

        transform.DOScale(0, AnimationConstants.MENU_HIDE_DURATION)
            .SetEase(Ease.InBack)
            .SetDelay(hideDelay);
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (button.interactable) {
            // Completing, not just killing, jumps any show or spin tween to its end values before
            // the 1.25 press scale starts.
            transform.DOKill(true);

            transform.DOScale(1.25f * Vector3.one, 0.05f);
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (button.interactable) {
            transform.DOKill(true);
            // Clears the leftover angle so the 360 degree local z spin starts and ends at zero
            // rotation.
            transform.localRotation = Quaternion.identity;
            transform.DOScale(Vector3.one, 0.35f);
            transform.DORotate(360f * Vector3.forward, 0.35f, RotateMode.LocalAxisAdd);
        }
    }
}
