using System;
using System.Collections.Generic;
using strange.framework.api;

namespace strange.extensions.injector.impl
{
    public class InjectionBinder : IInstanceProvider
    {
        public Injector injector { get; } = new Injector();
        public InjectionBinding Bind<T>() => new InjectionBinding();
        public T GetInstance<T>() => default;
    }

    public class InjectionBinding
    {
        public InjectionBinding To<T>() => this;
        public InjectionBinding ToSingleton() => this;
        public InjectionBinding ToValue(object value) => this;
        public InjectionBinding CrossContext() => this;
    }

    public class Injector
    {
        public object Inject(object target) => target;
    }
}

namespace strange.extensions.mediation.impl
{
    public class MediationBinder
    {
        public MediationBinding Bind<T>() => new MediationBinding();
    }

    public class MediationBinding
    {
        public MediationBinding To<T>() => this;
    }
}
