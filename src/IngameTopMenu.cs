/*
 * Slides and fades the in-game top menu in and out using local positions. Its own start position
 * is the shown target, and a marker transform's local position is the hidden one. Show fades at
 * once and slides after 0.15 s, while Hide fades and slides without delay; unlike IngameMenu,
 * there is no scaling.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class IngameTopMenu : View {
    
    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private Transform startingPositionTransform;

    private Vector3 startingPosition;

    private Vector3 targetPosition;

    private Transform transform;

    protected override void Start() {
        base.Start();

        CheckAndInitializePositions();
    }

    /// <summary>
    /// Both Show and Hide call this, so they work even if invoked before Start has captured
    /// positions.
    /// </summary>
    private void CheckAndInitializePositions() {
        if (transform == null) {
            transform = GetComponent<Transform>();

            targetPosition = transform.localPosition;
            startingPosition = startingPositionTransform.localPosition;
        }
    }

    public void EnableHints() {
        
    }

    public void DisableHints() {
        
    }

    public void Show() {
        CheckAndInitializePositions();

        transform.DOKill();
        canvasGroup.DOKill();

        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        canvasGroup.DOFade(1.0f, AnimationConstants.MENU_SHOW_DURATION);
        
        transform.DOLocalMove(targetPosition, AnimationConstants.MENU_SHOW_DURATION)
            .SetEase(Ease.OutBack)
            .SetDelay(0.15f);
    }

    public void Hide() {
        CheckAndInitializePositions();
        // Interaction is cut first so the menu cannot be clicked while it fades out.
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        canvasGroup.DOFade(0.0f, AnimationConstants.MENU_SHOW_DURATION);

        transform.localPosition = targetPosition; // put it in a valid position in case the tween isn't valid (e.g. gets moved after tween started)

        transform.DOLocalMove(startingPosition, AnimationConstants.MENU_HIDE_DURATION)
            .SetEase(Ease.InBack)
            .SetDelay(0f);
    }
}
