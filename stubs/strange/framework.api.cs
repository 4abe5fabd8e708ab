// Stand-in for StrangeIoC's strange.framework.api: the instance-provider interface of the injection binder.
namespace strange.framework.api
{
    public interface IInstanceProvider
    {
        T GetInstance<T>();
    }

}
