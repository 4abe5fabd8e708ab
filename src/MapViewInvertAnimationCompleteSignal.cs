/// <summary>
/// Parameterless strange signal, named for completion of the map view's invert animation.
/// </summary>
public class MapViewInvertAnimationCompleteSignal : strange.extensions.signal.impl.Signal
{
}
