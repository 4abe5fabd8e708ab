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

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public static class DOTween
    {
        public static int Kill(object targetOrId, bool complete = false) => default;
        public static Sequence Sequence() => default;
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => default;
    }

    public enum Ease
    {
        Unset,
        InQuad,
        InCubic,
        OutCubic,
        InQuart,
        OutQuart,
        OutSine,
        InOutSine,
        InBack,
        OutBack,
        InFlash,
    }

    public enum LoopType
    {
        Yoyo,
    }

    public enum RotateMode
    {
        LocalAxisAdd,
    }

    public class Sequence : Tween
    {
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => default;
        public static int DOKill(this Material target, bool complete = false) => default;
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) => default;
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) => default;
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) => default;
        public static Tweener DOScale(this Transform target, float endValue, float duration) => default;
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => default;
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) => default;
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) => default;
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) => default;
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) => default;
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) => default;
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration) => default;
    }

    public static class ShortcutExtensionsUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration) => default;
        public static Tweener DOColor(this Image target, Color endValue, float duration) => default;
        public static Tweener DOFade(this Text target, float endValue, float duration) => default;
        public static Tweener DOColor(this Text target, Color endValue, float duration) => default;
    }

    public abstract class Tween
    {
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { }
        public static bool IsPlaying(this Tween t) => default;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => default;
        public static T SetDelay<T>(this T t, float delay) where T : Tween => default;
        public static T SetLoops<T>(this T t, int loops) where T : Tween => default;
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween => default;
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween => default;
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween => default;
        public static Sequence Append(this Sequence s, Tween t) => default;
        public static Sequence Join(this Sequence s, Tween t) => default;
        public static Sequence AppendInterval(this Sequence s, float interval) => default;
    }

    public abstract class Tweener : Tween
    {
    }

}
