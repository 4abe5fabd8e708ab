// Stand-in for the maker's window framework (BI.Windows): windows shown and hidden with an optional
// in/out animation, a helper that hides every open window of a type, and the native back-button
// priority holder.
using System;
using UnityEngine;
using DG.Tweening;

namespace BI.Windows
{
    public static class WindowManager
    {
        // Hides every active window of type T (inactive ones are already hidden).
        public static void HideAll<T>() where T : Window
        {
            foreach (T window in UnityEngine.Object.FindObjectsOfType<T>())
            {
                window.Hide();
            }
        }
    }

    public interface IWindowAnimation
    {
        void AnimateIn();
        void AnimateOut(Action onComplete);
    }

    public class NativeButtonController : MonoBehaviour
    {
        public int overridedPriority { get; set; }
    }

    public class Window : MonoBehaviour
    {
        protected virtual void Start() { }

        // null: the window appears and disappears at once.
        protected virtual IWindowAnimation GetAnimation() => null;

        public void Show()
        {
            Show(-1f);
        }

        // time: seconds after which the window hides itself; -1 (any value not above 0) keeps it open.
        public void Show(float time)
        {
            gameObject.SetActive(true);
            IWindowAnimation animation = GetAnimation();
            if (animation != null)
            {
                animation.AnimateIn();
            }
            if (time > 0f)
            {
                Invoke("Hide", time);
            }
        }

        // Parameterless, so that Invoke("Hide", t) can reach it.
        public void Hide()
        {
            Hide(true);
        }

        // animate false: deactivates at once, skipping the out animation.
        public void Hide(bool animate)
        {
            IWindowAnimation animation = animate && gameObject.activeInHierarchy ? GetAnimation() : null;
            if (animation == null)
            {
                gameObject.SetActive(false);
                return;
            }
            animation.AnimateOut(() => gameObject.SetActive(false));
        }
    }

    // Fades the canvas group and scales the transform from/to HiddenScale.
    public class WindowTweenAnimation : BI.Windows.IWindowAnimation
    {
        private const float ShowDuration = 0.25f;
        private const float HideDuration = 0.2f;
        private const float HiddenScale = 0.8f;

        private readonly Transform target;
        private readonly CanvasGroup canvasGroup;

        public WindowTweenAnimation(Transform target, CanvasGroup canvasGroup)
        {
            this.target = target;
            this.canvasGroup = canvasGroup;
        }

        public void AnimateIn()
        {
            // A running out animation would deactivate the window when it completes.
            target.DOKill();
            canvasGroup.DOKill();
            canvasGroup.alpha = 0f;
            target.localScale = Vector3.one * HiddenScale;
            canvasGroup.DOFade(1f, ShowDuration);
            target.DOScale(1f, ShowDuration).SetEase(Ease.OutBack);
        }

        public void AnimateOut(Action onComplete)
        {
            target.DOKill();
            canvasGroup.DOKill();
            canvasGroup.DOFade(0f, HideDuration);
            target.DOScale(HiddenScale, HideDuration).OnComplete(() => onComplete());
        }
    }
}
