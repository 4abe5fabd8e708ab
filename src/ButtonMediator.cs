using UnityEngine.EventSystems;

/// <summary>
/// Mediator of a ButtonView. The mediator sits on the button's object, so a click reaches it as a
/// pointer click; most subclasses override OnRegister without calling base, so nothing has to be
/// hooked there. A button that is not interactable ignores clicks, as a Button does.
/// </summary>
public class ButtonMediator<T> : BI.Strange.BIMediator<T>, IPointerClickHandler
{
    protected virtual void OnClick() { }

    public void OnPointerClick(PointerEventData eventData)
    {
        ButtonView buttonView = view as ButtonView;
        if (buttonView != null && buttonView.button != null && !buttonView.button.interactable)
            return;

        OnClick();
    }
}
