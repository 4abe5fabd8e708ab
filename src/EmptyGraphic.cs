using UnityEngine.UI;

/// <summary>
/// A Graphic that draws nothing: an invisible area that can still catch pointer events
/// (raycastTarget).
/// </summary>
public class EmptyGraphic : Graphic
{
}
