/*
 * Sends an ad request when the app regains focus, if remote config allows it, and resets the
 * gameplay time counter on regaining focus. Initialize reads the flag and subscribes to remote
 * config changes, and OnDestroy unsubscribes. shouldShowAds separately decides from save data and
 * parameters whether a rate message or an ad is due.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


public class ApplicationFocussService : MonoBehaviour
{
    [Inject] public TryShowAdSignal tryShowAdSignal { get; set; }
    [Inject] public CurrentGameplayInfo currentGameplayInfo { get; set; }
    [Inject] public IPlayerSave playerSave { get; set; }
    [Inject] public BI.Ads.IAdService adService { get; set; }

    [SerializeField] bool adsOnFocussEnabled = false;

    public void Initialize()
    {
        RefreshParameters();
        BI.Backend.RemoteConfig.OnChange += RefreshParameters;
    }

    void RefreshParameters()
    {
        // The current value is the fallback, so a missing remote key keeps the serialized setting.
        adsOnFocussEnabled =  BI.Backend.RemoteConfig.GetBool("adsOnFocussEnabled", adsOnFocussEnabled);
    }

    void OnApplicationFocus(bool focus) 
    {
        if(focus && adsOnFocussEnabled) tryShowAdSignal.Dispatch(true);
        if(!focus)
        {
            var currentTimeSpan = DateTime.Now - DateTime.FromBinary(currentGameplayInfo.startPlayTime);
        }
        else
        {
            currentGameplayInfo.ResetTimeCounter();
        }
    }

    void OnDestroy()
    {
        BI.Backend.RemoteConfig.OnChange -= RefreshParameters;
    }

    public bool shouldShowAds(GeneralParametersProvider generalParametersProvider)
        {
            if(playerSave.levelsPlayed >= generalParametersProvider.parameters.adFreeLevelNumber)
            {
                if(playerSave.rateMessageEnabled && generalParametersProvider.parameters.rateWindowEnabled)
                {
                    // The day stamp is year*1000 plus day of year, so it differs each calendar
                    // day; a rate message is due unless today's stamp was saved.
                    if(playerSave.lastRateMessageShown != System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear)
                        return true;
                }
                if(!playerSave.noAds && adService.isAdReady)
                    return true;
            }
            return false;
        }
}
