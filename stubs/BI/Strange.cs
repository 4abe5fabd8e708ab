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

namespace BI.Strange
{
    public class BIContext
    {
        public BIContext(ContextView view) { }
        protected strange.extensions.injector.impl.InjectionBinder injectionBinder { get; }
        protected strange.extensions.mediation.impl.MediationBinder mediationBinder { get; }
        protected virtual void mapBindings() { }
        protected virtual void postBindings() { }
    }

    public class BIContextView<TContext> : ContextView
    {
    }

    public class BIMediator<TView> : strange.extensions.mediation.impl.Mediator
    {
        public TView view { get; set; }
    }

}
