// Stand-in for StrangeIoC's context and context view: a context owns its binders, runs mapBindings then
// postBindings when constructed, and has the first context as its parent.
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public Context context { get; internal set; }

        // The context is forgotten with its view.
        protected virtual void OnDestroy()
        {
            if (context != null) context.Forget();
            context = null;
        }
    }

    public class Context
    {
        static Context first;

        // The first context while its view lives (a context built without a view stays).
        internal static Context firstContext
        {
            get
            {
                if (first != null && !ReferenceEquals(first.contextView, null) && !first.contextView) first = null;
                return first;
            }
        }

        internal readonly ContextView contextView;
        internal readonly Context parent;

        public Context(ContextView view)
        {
            contextView = view;
            if (!ReferenceEquals(view, null)) view.context = this;
            parent = firstContext;
            if (parent == null) first = this;
            injectionBinder = new InjectionBinder(this);
            mediationBinder = new MediationBinder(injectionBinder);
            commandBinder = new CommandBinder(injectionBinder);
            mapBindings();
            postBindings();
        }

        protected internal InjectionBinder injectionBinder { get; }
        protected internal MediationBinder mediationBinder { get; }
        protected internal CommandBinder commandBinder { get; }

        protected virtual void mapBindings() { }
        // As StrangeIoC does, the views under the context view (inactive ones too) are mediated before the launch;
        // the active ones wake first, as in a scene whose views woke before their context.
        protected virtual void postBindings()
        {
            if (ReferenceEquals(contextView, null)) return;
            foreach (View view in contextView.GetComponentsInChildren<View>(true))
            {
                if (view.enabled && EngineHost.IsLive(view.gameObject)) EngineHost.Wake(view);
                view.RegisterEarly();
            }
        }

        internal void Forget()
        {
            if (first == this) first = null;
        }
    }

}
