/// <summary>
/// Parameterless strange signal, named for completion of the map view's load animation.
/// </summary>
public class MapViewLoadAnimationCompleteSignal : strange.extensions.signal.impl.Signal
{
}
