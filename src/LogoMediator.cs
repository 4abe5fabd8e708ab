/// <summary>
/// The logo is shown while a screenshot is taken (ShowHideLogoSignal true) and hidden after.
/// </summary>
public class LogoMediator : BI.Strange.BIMediator<LogoView>
{
    [Inject]
    public ShowHideLogoSignal showHideLogoSignal { get; set; }

    public override void OnRegister()
    {
        showHideLogoSignal.AddListener(OnShowHideLogo);
    }

    public override void OnRemove()
    {
        showHideLogoSignal.RemoveListener(OnShowHideLogo);
    }

    private void OnShowHideLogo(bool show)
    {
        if (show)
        {
            view.Show();
        }
        else
        {
            view.Hide();
        }
    }
}
