using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace BI.Windows
{
    public static class WindowManager
    {
        public static void HideAll<T>() { }
    }

    public interface IWindowAnimation
    {
    }

    public class NativeButtonController : MonoBehaviour
    {
        public int overridedPriority { get; set; }
    }

    public class Window : MonoBehaviour
    {
        protected virtual void Start() { }
        protected virtual BI.Windows.IWindowAnimation GetAnimation() => default;
        public void Show() { }
        public void Show(float time) { }
        public void Hide() { }
        public void Hide(bool animate) { }
    }

    public class WindowTweenAnimation : BI.Windows.IWindowAnimation
    {
        public WindowTweenAnimation(Transform target, CanvasGroup canvasGroup) { }
    }

}
