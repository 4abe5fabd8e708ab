/*
 * Turns presses on a Button into short-click and long-click callbacks. A press records the time
 * and sets down. Update fires OnLongClick once the hold reaches longClickTreshold, and release
 * fires OnShortClick only if down is still set. Whichever fires clears down, so one press gives at
 * most one callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DudManagement;
using strange.extensions.mediation.impl;
using DG.Tweening;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class LevelOrientationButton : View, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    float longClickTreshold;

    [SerializeField]
    float mSceneChangeDelay;

    public UnityAction OnShortClick;
    public UnityAction OnLongClick;
    float latchedTime;
    bool down;
    
    Button mButton;

    public Button button
    {
        get { return mButton; }
    }

    public float sceneChangeDelay
    {
        get { return mSceneChangeDelay; }
    }

    protected override void Awake()
    {
        mButton = GetComponent<Button>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (mButton.interactable)
        {
            AnimateOnPointerDown();
            latchedTime = Time.realtimeSinceStartup;
            down = true;
        }
    }

    void Update()
    {
        // realtimeSinceStartup keeps the hold timing independent of Time.timeScale.
        if ((Time.realtimeSinceStartup - latchedTime) >= longClickTreshold && down && mButton.interactable)
        {
            if (OnLongClick != null)
                OnLongClick();

            down = false;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The scale-back runs on every release, even when the press was ignored or already
        // consumed as a long click.
        AnimateOnPointerUp();

        if (down && mButton.interactable)
        {
            if (OnShortClick != null)
                OnShortClick();
        }

        down = false;
    }

    void AnimateOnPointerDown()
    {
        // Press pops the button to 1.5x in 0.05 seconds, and release returns it to 1 over 0.1
        // seconds.
        transform.DOScale(1.5f, 0.05f);
    }

    void AnimateOnPointerUp()
    {
        transform.DOScale(1, 0.1f);
    }
}
