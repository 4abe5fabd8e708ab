// Stand-in for StrangeIoC's signals: typed listener lists, plus the hook through which the command binder runs
// the commands bound to a signal.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class BaseSignal
    {
        readonly List<Action<Type[], object[]>> commandListeners = new List<Action<Type[], object[]>>();

        // Listener of the command binder: the declared argument types and the dispatched values.
        internal void AddCommandListener(Action<Type[], object[]> listener)
        {
            commandListeners.Add(listener);
        }

        // Listeners added or removed during a dispatch take effect from the next dispatch.
        internal static void Call<TAction>(List<TAction> listeners, Action<TAction> call)
        {
            foreach (TAction listener in listeners.ToArray()) call(listener);
        }

        internal static void AddUnique<TAction>(List<TAction> listeners, TAction listener)
        {
            if (!listeners.Contains(listener)) listeners.Add(listener);
        }

        protected void DispatchToCommands(Type[] types, object[] values)
        {
            Call(commandListeners, l => l(types, values));
        }
    }

    public class Signal : BaseSignal
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action callback) { AddUnique(listeners, callback); }
        public void RemoveListener(Action callback) { listeners.Remove(callback); }

        public void Dispatch()
        {
            Call(listeners, l => l());
            DispatchToCommands(Type.EmptyTypes, new object[0]);
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        public void Dispatch(T type1, U type2)
        {
            DispatchToCommands(new[] { typeof(T), typeof(U) }, new object[] { type1, type2 });
        }
    }

    public class Signal<T> : BaseSignal
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> callback) { AddUnique(listeners, callback); }
        public void RemoveListener(Action<T> callback) { listeners.Remove(callback); }

        public void Dispatch(T type1)
        {
            Call(listeners, l => l(type1));
            DispatchToCommands(new[] { typeof(T) }, new object[] { type1 });
        }
    }

}
