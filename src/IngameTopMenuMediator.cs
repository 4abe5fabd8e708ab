/*
 * Keeps the in-game top menu shown or hidden in response to game signals. OnRegister subscribes
 * four listeners and OnRemove removes the same four. The menuShown flag records the last show/hide
 * menu signal, so the top menu hides while the menu is open and starting gameplay does not re-show
 * it over an open menu.
 */
using strange.extensions.mediation.impl;
using BI.Ads;
using BI.Strange;

public class IngameTopMenuMediator : BIMediator<IngameTopMenu>
{
    [Inject]
    public HintsService hintsService { get; set; }

    [Inject]
    public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }

    [Inject]
    public StartGameplaySignal startGameplaySignal { get; set; }

    [Inject]
    public ShowHideMenuSignal showHideMenuSignal { get; set; }

    [Inject]
    public IAdService mainAdService { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public ShowHideTooltipSignal showHideForceSignal { get; set; }

    [Inject]
    public GeneralParametersProvider generalParametersProvider { get; set; }

    /// <summary>
    /// Set only by OnShowHideMenu; true means the menu is open and the top menu should stay hidden.
    /// </summary>
    bool menuShown;

    public override void OnRegister()
    {
        gameplayWonCompleteSignal.AddListener(OnGameplayWon);
        startGameplaySignal.AddListener(OnStartGameplay);
        showHideMenuSignal.AddListener(OnShowHideMenu);
        showHideForceSignal.AddListener(OnForceHide);

        HandleHintButton();
    }

    void OnStartGameplay()
    {
        HandleHintButton();

        if (!menuShown)
        {
            view.Show();
        }
    }

    /// <summary>
    /// Forced visibility ignores menuShown, so true shows the top menu even while the menu is open.
    /// </summary>
    void OnForceHide(bool bShow)
    {
        if (bShow)
        {
            view.Show();
        }
        else
        {
            view.Hide();
        }
    }

    void OnGameplayWon()
    {
        view.Hide();
    }

    void HandleHintButton()
    {
    }

    /// <summary>
    /// The flag is stored first so a later OnStartGameplay respects it; opening the menu hides the
    /// top menu and closing it shows it again.
    /// </summary>
    void OnShowHideMenu(bool show)
    {
        menuShown = show;

        HandleHintButton();

        if (show)
        {
            view.Hide();
        }
        else
        {
            view.Show();
        }
    }
    
    public override void OnRemove()
    {
        gameplayWonCompleteSignal.RemoveListener(OnGameplayWon);
        startGameplaySignal.RemoveListener(OnStartGameplay);
        showHideMenuSignal.RemoveListener(OnShowHideMenu);
        showHideForceSignal.RemoveListener(OnForceHide);
    }
}
