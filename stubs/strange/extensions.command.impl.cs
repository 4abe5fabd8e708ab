// Stand-in for StrangeIoC's signal command binder: a signal bound to commands runs each of them (created, injected
// with the dispatch arguments by type, executed) at every dispatch; Retain/Release keep a command alive.
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
    public class Command
    {
        internal CommandBinder commandBinder;

        public virtual void Execute() { }

        public void Retain()
        {
            commandBinder?.retained.Add(this);
        }

        public void Release()
        {
            commandBinder?.retained.Remove(this);
        }
    }

    public class CommandBinder
    {
        readonly InjectionBinder injectionBinder;
        readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();
        internal readonly HashSet<Command> retained = new HashSet<Command>();

        public CommandBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        // The signal becomes a singleton (cross-context in the first context) unless it is bound already.
        public CommandBinding Bind<TSignal>()
        {
            if (bindings.TryGetValue(typeof(TSignal), out CommandBinding binding)) return binding;
            // Unlike StrangeIoC, where binding a signal to a command never makes it cross-context,
            // here the first context's signal bindings become cross-context.
            if (injectionBinder.GetBinding(typeof(TSignal)) == null)
            {
                InjectionBinding signalBinding = injectionBinder.Bind<TSignal>().ToSingleton();
                if (injectionBinder.root == injectionBinder) signalBinding.CrossContext();
            }
            BaseSignal signal = injectionBinder.GetInstance<TSignal>() as BaseSignal;
            if (signal == null) throw new InvalidOperationException(typeof(TSignal).FullName + " is not a signal");
            binding = new CommandBinding();
            bindings[typeof(TSignal)] = binding;
            signal.AddCommandListener((types, values) => Run(binding, types, values));
            return binding;
        }

        void Run(CommandBinding binding, Type[] types, object[] values)
        {
            Dictionary<Type, object> arguments = new Dictionary<Type, object>();
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != null) arguments[values[i].GetType()] = values[i];
            }
            // Unlike StrangeIoC's signal command binder, which throws when two dispatch arguments
            // share a type, a later value of the same type replaces an earlier one here.
            for (int i = 0; i < values.Length; i++) arguments[types[i]] = values[i];
            foreach (Type type in binding.commands.ToArray())
            {
                Command command = (Command)Activator.CreateInstance(type);
                command.commandBinder = this;
                injectionBinder.injector.Inject(command, arguments);
                command.Execute();
            }
        }
    }

    public class CommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();

        public CommandBinding To<TCommand>() where TCommand : Command, new()
        {
            commands.Add(typeof(TCommand));
            return this;
        }
    }

}
