/// <summary>
/// An in-game button is locked while the menu is open.
/// </summary>
public class UIButtonMediator : ButtonMediator<UIButtonView>
{
    [Inject]
    public ShowHideMenuSignal menuSignal { get; set; }

    public override void OnRegister()
    {
        menuSignal.AddListener(OnMenuSignal);
    }

    public override void OnRemove()
    {
        menuSignal.RemoveListener(OnMenuSignal);
    }

    private void OnMenuSignal(bool on)
    {
        if (on)
        {
            view.Lock();
        }
        else
        {
            view.Unlock();
        }
    }
}
