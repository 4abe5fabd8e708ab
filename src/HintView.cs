/// <summary>
/// A strange View with no members of its own.
/// </summary>
public class HintView : strange.extensions.mediation.impl.View
{
}
