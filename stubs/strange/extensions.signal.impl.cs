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

namespace strange.extensions.signal.impl
{
    public class Signal
    {
        public void AddListener(Action callback) { }
        public void RemoveListener(Action callback) { }
        public void Dispatch() { }
    }

    public class Signal<T, U>
    {
        public void Dispatch(T type1, U type2) { }
    }

    public class Signal<T>
    {
        public void AddListener(Action<T> callback) { }
        public void RemoveListener(Action<T> callback) { }
        public void Dispatch(T type1) { }
    }

}
