using UnityEngine.UI;

/// <summary>
/// Base view of the game's buttons: the Button on the same object. The mediator bound to the view
/// (a ButtonMediator) receives its clicks.
/// </summary>
public class ButtonView : strange.extensions.mediation.impl.View
{
    public Button button
    {
        get { return GetComponent<Button>(); }
    }
}
