/*
 * Keeps the remove-ads button in step with the saved noAds flag and opens the purchase window on
 * click. The button is on while noAds is false. A save change refreshes both the sprite and
 * interactable, while the menu and map-animation signals refresh only interactable.
 */
using BI.Analytics;
using UnityEngine;

public class RemoveAdsButtonMediator : ButtonMediator<RemoveAdsButton>
{
    [Inject] public IPlayerSave playerSave { get; set; }
    [Inject] public OnPlayerSaveChangeSignal onPlayerSaveChangedSignal { get; set; }
    [Inject] public WindowFactory windowFactory { get; set; }
    [Inject] public ShowHideMenuSignal showHideMenuSignal { get; set; }
    [Inject] public MapViewLoadAnimationCompleteSignal mapViewLoadAnimationCompleteSignal { get; set; }
    [Inject] public IAnalyticsService analyticsService { get; set; }

    #region Methods

    public override void OnRegister()
    {
        onPlayerSaveChangedSignal.AddListener(OnPlayerSaveChange);
        showHideMenuSignal.AddListener(RefreshLock);
        mapViewLoadAnimationCompleteSignal.AddListener(RefreshLock);

        view.on = !playerSave.noAds;
    }

    private void OnPlayerSaveChange()
    {
        view.on = !playerSave.noAds;
    }

    /// <summary>
    /// Only interactable is set here, so the sprite keeps the state that the last save change gave
    /// it.
    /// </summary>
    private void RefreshLock()
    {
        view.button.interactable = !playerSave.noAds;
    }

    private void RefreshLock(bool on)
    {
        if (on)
        {
            RefreshLock();
        }
    }

    /// <summary>
    /// The three listeners added in OnRegister are removed here, so the signals stop reaching this
    /// mediator.
    /// </summary>
    public override void OnRemove()
    {
        onPlayerSaveChangedSignal.RemoveListener(OnPlayerSaveChange);
        showHideMenuSignal.RemoveListener(RefreshLock);
        mapViewLoadAnimationCompleteSignal.RemoveListener(RefreshLock);
    }

    protected override void OnClick()
    {
        analyticsService.ReportEvent("iapWindowShown", "iapWindowOrigin", "clicked");
        windowFactory.CreateIAPWindow("clicked").Show(-1f);
    }

    #endregion
}
