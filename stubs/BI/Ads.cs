// Stand-in for the maker's ad layer (BI.Ads): the ad service interface, and an ad network that never
// has an ad to show. A request to show one prints and ends at once with OnAdClose, with no reward.
using System;
using UnityEngine;

namespace BI.Ads
{
    public interface IAdService
    {
        bool isAdReady { get; }
        event Action OnRewardedFinish;
        event Action OnAdClose;
        void ShowRewarded();
        void ShowInterstitial();
    }

    public class AdService : IAdService
    {
        public bool isAdReady => false;
        public event Action OnRewardedFinish;
        public event Action OnAdClose;

        public void ShowRewarded()
        {
            EngineHost.Print("ad", "rewarded requested: no ad available");
            OnAdClose?.Invoke();
        }

        public void ShowInterstitial()
        {
            EngineHost.Print("ad", "interstitial requested: no ad available");
            OnAdClose?.Invoke();
        }
    }
}
