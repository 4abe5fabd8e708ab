// Stand-in for StrangeIoC's views, mediators and mediation binder: a view registers with its context when it wakes,
// is injected, and gets the mediators bound to its type added to its GameObject.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        internal virtual void SetView(View view) { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class View : MonoBehaviour
    {
        [NonSerialized]
        Context context;

        [NonSerialized]
        List<Component> mediators;

        // Registers in Awake; views whose Awake skips base register in Start.
        protected virtual void Awake()
        {
            if (context == null) BubbleToContext(false);
        }

        protected virtual void Start()
        {
            if (context == null) BubbleToContext(true);
        }

        // A view under a context view that has not woken yet registers when that context's bindings are done.
        internal void RegisterEarly()
        {
            if (context == null) BubbleToContext(false);
        }

        protected virtual void OnDestroy()
        {
            if (context == null) return;
            context = null;
            foreach (Component mediator in mediators)
            {
                if (mediator is Mediator m) m.OnRemove();
            }
        }

        // The context of the nearest ContextView among the parents, else the first context.
        void BubbleToContext(bool finalTry)
        {
            ContextView contextView = GetComponentInParent<ContextView>();
            Context found = !ReferenceEquals(contextView, null) && contextView.context != null ? contextView.context : Context.firstContext;
            if (found == null)
            {
                if (finalTry) Debug.LogError("View " + GetType().Name + " on " + name + " found no context");
                return;
            }
            context = found;
            mediators = new List<Component>();
            found.mediationBinder.Mediate(this, mediators);
        }
    }

    public class MediationBinder
    {
        readonly InjectionBinder injectionBinder;
        readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        internal MediationBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public MediationBinding Bind<T>()
        {
            MediationBinding binding = new MediationBinding();
            bindings[typeof(T)] = binding;
            return binding;
        }

        // Injects the view, then adds, injects and registers the mediators bound to its type (or nearest base type).
        internal void Mediate(View view, List<Component> mediators)
        {
            injectionBinder.injector.Inject(view);
            MediationBinding binding = null;
            for (Type type = view.GetType(); binding == null && typeof(View).IsAssignableFrom(type); type = type.BaseType)
            {
                bindings.TryGetValue(type, out binding);
            }
            if (binding == null) return;
            foreach (Type type in binding.mediators)
            {
                Component mediator = view.gameObject.AddComponent(type);
                mediators.Add(mediator);
                Mediator m = mediator as Mediator;
                m?.SetView(view);
                injectionBinder.injector.Inject(mediator);
                m?.OnRegister();
            }
        }
    }

    public class MediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public MediationBinding To<T>()
        {
            mediators.Add(typeof(T));
            return this;
        }
    }

}
