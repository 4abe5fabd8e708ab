// Stand-in for the maker's BI.Strange layer over StrangeIoC: the context base, the generic context view that
// creates and starts its context, and the generic mediator that knows its view's type.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;

namespace BI.Strange
{
    public class BIContext : Context
    {
        public BIContext(ContextView view) : base(view) { }
    }

    public class BIContextView<TContext> : ContextView
    {
        // The first context view keeps its GameObject across scene loads.
        protected virtual void Awake()
        {
            if (Context.firstContext == null) DontDestroyOnLoad(gameObject);
            try
            {
                Activator.CreateInstance(typeof(TContext), new object[] { this });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class BIMediator<TView> : Mediator
    {
        public TView view { get; set; }

        internal override void SetView(View view)
        {
            this.view = view is TView v ? v : throw new InvalidCastException(GetType().Name + " cannot mediate " + view.GetType().Name);
        }
    }

}
