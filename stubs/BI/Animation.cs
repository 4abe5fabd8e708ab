// Stand-in for the maker's animation base (BI.Animation): an animation step over a target of type T,
// whose Execute starts it and returns its duration in seconds. Nothing in the game runs these.
namespace BI.Animation
{
    public abstract class BaseAnimation<T>
    {
        protected abstract float Execute(T target);
    }
}
