/*
 * Handles purchase results from the store. A completed purchase of any of the five no-ads products
 * sets the player's noAds flag, and a failure shows an error window unless the user cancelled.
 * Both paths end by dispatching the transaction-completed signal, including for product ids not
 * listed in the switch.
 */
using BI.Analytics;
using BI.Ads;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPController : View {

    [SerializeField]
    private IAPWindow iapWindow;

    [Inject]
    public IPlayerSave playerSave { get; set; }
    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }
    [Inject]
    public IAnalyticsService analyticsService { get; set; }
    [Inject]
    public WindowFactory windowFactory { get; set; }
    [Inject]
    public IAPTransactionCompletedSignal transactionCompletedSignal { get; set; }


    public void OnPurchaseComplete(Product product)
    {
        // Slot 0 always holds the window origin. Slot 1 is filled only just before reporting, so
        // the array is sent only when complete.
        AnalyticsParameter[] analyticsParameters = new AnalyticsParameter[2];
        analyticsParameters[0] = new AnalyticsParameter("iapWindowOrigin", iapWindow.origin);

        switch (product.definition.id)
        {
            case "com.bralavia.brainfever.noads":
                // The itemBought event is reported only when noAds was not yet set, so buying or
                // restoring another no-ads product later sends no second event. The flag is set
                // either way.
                if (!playerSave.noAds)
                {
                    analyticsParameters[1] = new AnalyticsParameter("itemType", product.definition.id);
                    analyticsService.ReportEvent("itemBought", analyticsParameters);
                }

                playerSave.noAds = true;

                break;

            case "com.bralavia.brainfever.noads2":
                
                if (!playerSave.noAds)
                {
                    analyticsParameters[1] = new AnalyticsParameter("itemType", product.definition.id);
                    analyticsService.ReportEvent("itemBought", analyticsParameters);
                }
                playerSave.noAds = true;
                break;

            case "com.bralavia.brainfever.noads3":

                if(!playerSave.noAds)
                {
                    analyticsParameters[1] = new AnalyticsParameter("itemType", product.definition.id);
                    analyticsService.ReportEvent("itemBought", analyticsParameters);
                }
                
                playerSave.noAds = true;
                break;

            case "com.bralavia.brainfever.noads4":
                
                if (!playerSave.noAds)
                {
                    analyticsParameters[1] = new AnalyticsParameter("itemType", product.definition.id);
                    analyticsService.ReportEvent("itemBought", analyticsParameters);
                }
                playerSave.noAds = true;
                break;

            case "com.bralavia.brainfever.noads5":
                if (!playerSave.noAds)
                {
                    analyticsParameters[1] = new AnalyticsParameter("itemType", product.definition.id);
                    analyticsService.ReportEvent("itemBought", analyticsParameters);
                }
                
                playerSave.noAds = true;
                break;
        }

        // This is dispatched for every product id, including ones the switch does not handle.
        transactionCompletedSignal.Dispatch();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // A user cancellation closes silently, while any other reason shows the error window.
        if(reason != PurchaseFailureReason.UserCancelled)
        {
            windowFactory.CreateErrorWindow().Show();
        }
        // The signal is sent after failures too, so listeners hear about every finished
        // transaction.
        transactionCompletedSignal.Dispatch();
    }
}
