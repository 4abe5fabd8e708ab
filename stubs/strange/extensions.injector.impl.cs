// Stand-in for StrangeIoC's injection binder and injector: bindings by type (To, ToSingleton, ToValue, CrossContext)
// and property injection of [Inject] members.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.context.impl;
using strange.framework.api;

namespace strange.extensions.injector.impl
{
    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message) { }
    }

    public class InjectionBinder : IInstanceProvider
    {
        internal readonly Context context;
        readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinder() : this(null) { }

        internal InjectionBinder(Context context)
        {
            this.context = context;
            injector = new Injector(this);
        }

        public Injector injector { get; }

        public InjectionBinding Bind<T>()
        {
            InjectionBinding binding = new InjectionBinding(this, typeof(T));
            bindings[typeof(T)] = binding;
            return binding;
        }

        public T GetInstance<T>() => (T)GetInstance(typeof(T), null);

        // The binder of the first context, which keeps the cross-context bindings.
        internal InjectionBinder root
        {
            get
            {
                Context c = context;
                while (c != null && c.parent != null) c = c.parent;
                return c == null ? this : c.injectionBinder;
            }
        }

        internal void MoveToRoot(InjectionBinding binding)
        {
            InjectionBinder target = root;
            if (target == this) return;
            if (bindings.TryGetValue(binding.key, out InjectionBinding own) && own == binding) bindings.Remove(binding.key);
            binding.owner = target;
            target.bindings[binding.key] = binding;
        }

        // Own bindings first, then the cross-context bindings up the parent chain.
        internal InjectionBinding GetBinding(Type type)
        {
            if (bindings.TryGetValue(type, out InjectionBinding binding)) return binding;
            for (Context c = context?.parent; c != null; c = c.parent)
            {
                if (c.injectionBinder.bindings.TryGetValue(type, out binding) && binding.crossContext) return binding;
            }
            return null;
        }

        internal object GetInstance(Type type, object target)
        {
            InjectionBinding binding = GetBinding(type);
            if (binding == null)
            {
                throw new InjectionException(target == null
                    ? "No binding for type " + type.FullName
                    : "No binding for type " + type.FullName + ", injected into " + target.GetType().FullName);
            }
            return binding.GetInstance();
        }
    }

    public class InjectionBinding
    {
        internal InjectionBinder owner;
        internal readonly Type key;
        Type valueType;
        object value;
        bool isValue;
        bool singleton;
        bool injected;
        internal bool crossContext;

        internal InjectionBinding(InjectionBinder owner, Type key)
        {
            this.owner = owner;
            this.key = key;
            valueType = key;
        }

        public InjectionBinding To<T>()
        {
            valueType = typeof(T);
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public InjectionBinding ToValue(object value)
        {
            this.value = value;
            isValue = true;
            return this;
        }

        public InjectionBinding CrossContext()
        {
            crossContext = true;
            owner.MoveToRoot(this);
            return this;
        }

        internal object GetInstance()
        {
            // A ToValue or filled singleton value is injected once, on its first request. A fresh
            // instance is injected every time.
            if (isValue || (singleton && value != null))
            {
                if (!injected && value != null)
                {
                    injected = true;
                    owner.injector.Inject(value);
                }
                return value;
            }
            object instance = Create();
            if (singleton)
            {
                value = instance;
                injected = true;
            }
            owner.injector.Inject(instance);
            return instance;
        }

        object Create()
        {
            // Only a parameterless constructor is used. StrangeIoC's injector can also fill
            // constructor parameters from its bindings.
            if (valueType.IsAbstract || valueType.IsInterface || valueType.GetConstructor(Type.EmptyTypes) == null)
            {
                throw new InjectionException("Cannot create " + valueType.FullName + " for the binding of " + key.FullName
                    + ": bind it To a class with a parameterless constructor, or ToValue");
            }
            return Activator.CreateInstance(valueType);
        }
    }

    public class Injector
    {
        readonly InjectionBinder binder;

        internal Injector(InjectionBinder binder)
        {
            this.binder = binder;
        }

        public object Inject(object target) => Inject(target, null);

        // extra: values injectable by type for this target only (a command's dispatch arguments).
        internal object Inject(object target, Dictionary<Type, object> extra)
        {
            if (target == null) throw new InjectionException("Attempt to inject into a null object");
            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only public writable properties carrying [Inject] are filled. Values from extra
                // win over the bindings, so a command's dispatch arguments shadow bound types.
                if (!property.CanWrite || !property.IsDefined(typeof(InjectAttribute), true)) continue;
                object value;
                if (extra == null || !extra.TryGetValue(property.PropertyType, out value))
                {
                    value = binder.GetInstance(property.PropertyType, target);
                }
                property.SetValue(target, value);
            }
            return target;
        }
    }
}
