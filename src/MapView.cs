/// <summary>
/// A strange View with no members of its own.
/// </summary>
public class MapView : strange.extensions.mediation.impl.View
{
}
