/*
 * Hints button view that adds a call-to-action pulse and press feedback. A remote config value
 * sets how long the button must be shown before it pulses. OnShown resets and starts the timer,
 * Update counts frame time, and once the wait is reached the pulse plays once and the timer stops.
 * OnHidden or a press also stops it, so a new OnShown is needed before it can fire again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using BI.Backend;

public class HintsButton : ButtonView, IPointerDownHandler, IPointerUpHandler {
    
    [SerializeField]
    private Sprite offSprite;

    [SerializeField]
    private Sprite onSprite;

    [SerializeField]
    private Image image;

    /// <summary>
    /// A negative value disables the pulse, since Update only counts while this is zero or more.
    /// </summary>
    private float ctaWaitTime = -1f;

    private Transform transform;

    private float timePassed;

    private bool timerEnabled;

    private Sequence ctaSequence;

    protected override void Awake() {
        base.Awake();

        transform = GetComponent<Transform>();
    }

    protected override void Start() {
        RemoteConfig.OnChange += RefreshParameters;
        RefreshParameters();
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        RemoteConfig.OnChange -= RefreshParameters;
    }

    private void RefreshParameters() {
        // Re-read whenever remote config changes; a new value takes effect on the current count
        // because Update compares against it each frame.
        ctaWaitTime = RemoteConfig.GetFloat("hintsCTAWaitTime", defaultValue: -1);
    }
    
    public void SetSprite(bool on) {
        if (on) {
            image.sprite = onSprite;
            return;
        }

        image.sprite = offSprite;
    }

    public void OnShown() {
        ResetCTACounter();
        timerEnabled = true;
    }

    public void AnimateCTA() {
        transform.DOKill();

        // Scales up to 1.185 over 0.12 s, back to 1 over 0.21 s, then pauses 4 s, three times:
        // about 13 s in all.
        ctaSequence = DOTween.Sequence();
        ctaSequence.Append(transform.DOScale(1.185f, 0.12f));
        ctaSequence.Append(transform.DOScale(1f, 0.21f).SetEase(Ease.OutBack));
        ctaSequence.AppendInterval(4f);
        ctaSequence.SetLoops(3);
    }

    private void ResetCTACounter() {
        timePassed = 0f;
    }

    private void Update() {
        if (timerEnabled) {
            if (ctaWaitTime >= 0) {
                // Time.deltaTime is scaled, so the count stops while the time scale is zero.
                timePassed += Time.deltaTime;

                if (timePassed >= ctaWaitTime) {
                    AnimateCTA();
                    timerEnabled = false;
                }
            }
        }       
    }

    public void OnHidden() {
        timerEnabled = false;
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (button.interactable) {
            // The sequence is killed through its own reference so the pulse cannot resume over the
            // press scale.
            if (ctaSequence != null) {
                ctaSequence.Kill();
                ctaSequence = null;
            }
       
            transform.DOKill(true);
            transform.DOScale(1.25f * Vector3.one, 0.05f);
            timerEnabled = false;
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (button.interactable) {
            if (ctaSequence != null) {
                ctaSequence.Kill();
                ctaSequence = null;
            }
            
            transform.DOKill(true);
            transform.localRotation = Quaternion.identity;
            transform.DOScale(Vector3.one, 0.35f);
            transform.DORotate(360f * Vector3.forward, 0.35f, RotateMode.LocalAxisAdd);
        }
    }
}
