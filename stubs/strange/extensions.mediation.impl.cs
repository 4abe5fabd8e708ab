using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class View : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnDestroy() { }
    }

}
