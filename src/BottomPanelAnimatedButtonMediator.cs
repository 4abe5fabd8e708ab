/// <summary>
/// The bottom-panel buttons are shown while the menu is open.
/// </summary>
public class BottomPanelAnimatedButtonMediator : BI.Strange.BIMediator<BottomPanelAnimatedButtonView>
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
            view.Show();
        }
        else
        {
            view.Hide();
        }
    }
}
