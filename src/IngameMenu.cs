/*
 * Slides, fades and scales the in-game menu in and out, and turns the hints button's
 * call-to-action timer on or off with it. Positions are world positions: the menu's own start
 * position is the shown target, and a marker transform gives the hidden position. Show fades the
 * canvas group at once and moves and scales after 0.15 s; Hide does all three with no delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

public class IngameMenu : View {

    [SerializeField]
    private HintsButton hintsButton;
    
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

    private void CheckAndInitializePositions() {
        // The cached transform doubles as the initialized flag, so positions are captured once,
        // from Start or from the first Hide.
        if (transform != null) {
            return;
        }

        transform = GetComponent<Transform>();

        targetPosition = transform.position;
        startingPosition = startingPositionTransform.position;
    }

    public void EnableHints() {
        hintsButton.gameObject.SetActive(true);
    }

    public void DisableHints() {
        hintsButton.gameObject.SetActive(false);
    }

    public void Show() {
        // The pulse timer only starts if the hints button is active, so disabled hints never
        // pulse.
        if (hintsButton.gameObject.activeInHierarchy) {
            hintsButton.OnShown();
        }

        transform.DOKill();
        canvasGroup.DOKill();

        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        canvasGroup.DOFade(1.0f, AnimationConstants.MENU_SHOW_DURATION);

        transform.DOMove(targetPosition, AnimationConstants.MENU_SHOW_DURATION)
            .SetEase(Ease.OutBack)
            .SetDelay(0.15f);

        transform.DOScale(1.0f, AnimationConstants.MENU_SHOW_DURATION)
            .SetEase(Ease.OutBack)
            .SetDelay(0.15f);
    }

    public void Hide() {
        CheckAndInitializePositions();

        hintsButton.OnHidden();

        // Interaction is cut before the fade so the menu cannot be clicked while it disappears.
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        canvasGroup.DOFade(0.0f, AnimationConstants.MENU_SHOW_DURATION);

        transform.position = targetPosition; // put it in a valid position in case the tween isn't valid (e.g. gets moved after tween started)

        transform.DOMove(startingPosition, AnimationConstants.MENU_HIDE_DURATION)
            .SetEase(Ease.InBack)
            .SetDelay(0.0f);

        transform.DOScale(0f, AnimationConstants.MENU_HIDE_DURATION)
            .SetEase(Ease.InBack)
            .SetDelay(0.0f);
    }
}
