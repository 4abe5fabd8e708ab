using System;
using BI.Strange;
using UnityEngine;
using Xunit;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

[Collection("Engine")]
public class IocTests
{
    public class Service { }
    public interface IShape { }
    public class Square : IShape { }
    public class Unbound { }

    public class Client
    {
        [Inject] public Service service { get; set; }
        [Inject] public IShape shape { get; set; }
        public Service notInjected { get; set; }
    }

    public class NeedsUnbound
    {
        [Inject] public Unbound unbound { get; set; }
    }

    [Fact]
    public void InjectsByTypeAndNamesAnUnboundType()
    {
        InjectionBinder binder = new InjectionBinder();
        binder.Bind<Service>().ToSingleton();
        binder.Bind<IShape>().To<Square>();
        Client a = (Client)binder.injector.Inject(new Client());
        Client b = (Client)binder.injector.Inject(new Client());

        Assert.Same(a.service, b.service);
        Assert.IsType<Square>(a.shape);
        Assert.NotSame(a.shape, b.shape);
        Assert.Null(a.notInjected);
        InjectionException e = Assert.Throws<InjectionException>(() => binder.injector.Inject(new NeedsUnbound()));
        Assert.Contains(nameof(Unbound), e.Message);
        Assert.Contains(nameof(NeedsUnbound), e.Message);
    }

    public class TwoArgSignal : Signal<Service, bool> { }

    public class RecordingCommand : Command
    {
        public static Service lastService;
        public static bool lastFlag;
        public static int runs;
        [Inject] public Service service { get; set; }
        [Inject] public bool flag { get; set; }
        [Inject] public IShape shape { get; set; }
        public override void Execute() { lastService = service; lastFlag = flag; runs++; }
    }

    public class NeedsBool
    {
        [Inject] public bool flag { get; set; }
    }

    [Fact]
    public void CommandGetsTheDispatchArgumentsInjected()
    {
        InjectionBinder binder = new InjectionBinder();
        binder.Bind<IShape>().To<Square>();
        CommandBinder commands = new CommandBinder(binder);
        commands.Bind<TwoArgSignal>().To<RecordingCommand>().To<RecordingCommand>();
        RecordingCommand.runs = 0;
        Service payload = new Service();

        binder.GetInstance<TwoArgSignal>().Dispatch(payload, true);

        Assert.Equal(2, RecordingCommand.runs);
        Assert.Same(payload, RecordingCommand.lastService);
        Assert.True(RecordingCommand.lastFlag);
        // the arguments are for the commands only
        Assert.Throws<InjectionException>(() => binder.injector.Inject(new NeedsBool()));
    }

    public class Shared { }
    public class Private { }

    public class RootContext : BIContext
    {
        public RootContext(ContextView view) : base(view) { }
        public InjectionBinder binder => injectionBinder;
        protected override void mapBindings()
        {
            injectionBinder.Bind<Shared>().ToSingleton().CrossContext();
            injectionBinder.Bind<Private>().ToSingleton();
            injectionBinder.Bind<Service>().ToValue(new Service()).CrossContext();
            mediationBinder.Bind<TestView>().To<TestMediator>().To<PlainMediator>();
        }
    }

    public class ChildContext : BIContext
    {
        public ChildContext(ContextView view) : base(view) { }
        public InjectionBinder binder => injectionBinder;
        protected override void mapBindings()
        {
            mediationBinder.Bind<TestView>().To<PlainMediator>();
        }
    }

    public class RootView : BIContextView<RootContext> { }
    public class ChildView : BIContextView<ChildContext> { }

    [Fact]
    public void ChildContextSeesCrossContextBindingsOnly()
    {
        EngineHost.Reset();
        RootContext root = (RootContext)new GameObject("root").AddComponent<RootView>().context;
        ChildContext child = (ChildContext)new GameObject("child").AddComponent<ChildView>().context;

        Assert.Same(root.binder.GetInstance<Shared>(), child.binder.GetInstance<Shared>());
        Assert.NotNull(root.binder.GetInstance<Private>());
        Assert.Throws<InjectionException>(() => child.binder.GetInstance<Private>());
    }

    public class TestView : View
    {
        [Inject] public Service service { get; set; }
    }

    public class TestMediator : BIMediator<TestView>
    {
        [Inject] public Shared shared { get; set; }
        public bool registered, removed;
        public override void OnRegister() { registered = view != null && shared != null; }
        public override void OnRemove() { removed = true; }
    }

    public class PlainMediator : MonoBehaviour
    {
        [Inject] public Service service { get; set; }
    }

    [Fact]
    public void ViewRegistrationAddsAndRegistersItsMediators()
    {
        EngineHost.Reset();
        new GameObject("root").AddComponent<RootView>();
        GameObject childRoot = new GameObject("child");
        childRoot.AddComponent<ChildView>();

        GameObject free = new GameObject("free");
        TestView view = free.AddComponent<TestView>();
        TestMediator mediator = free.GetComponent<TestMediator>();
        Assert.NotNull(view.service);
        Assert.Same(view, mediator.view);
        Assert.True(mediator.registered);
        Assert.NotNull(free.GetComponent<PlainMediator>().service);

        GameObject inChild = new GameObject("inChild");
        inChild.transform.SetParent(childRoot.transform);
        inChild.AddComponent<TestView>();
        Assert.Null(inChild.GetComponent<TestMediator>());
        Assert.NotNull(inChild.GetComponent<PlainMediator>());

        UnityEngine.Object.DestroyImmediate(free);
        Assert.True(mediator.removed);
    }
}
