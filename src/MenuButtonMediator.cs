/// <summary>
/// Opens the menu when it is closed and closes it when it is open. view.on follows the menu,
/// whoever opens or closes it.
/// </summary>
public class MenuButtonMediator : ButtonMediator<MenuButtonView>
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
        view.on = on;
    }

    protected override void OnClick()
    {
        menuSignal.Dispatch(!view.on);
    }
}
