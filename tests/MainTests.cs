using System;
using System.IO;
using System.Linq;
using BI.Windows;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class MainTests
{
    class ReadyAdService : BI.Ads.IAdService
    {
        public int interstitials;
        public bool isAdReady => true;
        public event Action OnRewardedFinish;
        public event Action OnAdClose;
        public void ShowRewarded() { }
        public void ShowInterstitial() { interstitials++; }
    }

    static int Today => DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;

    static T Service<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // The MainContext scene as the host builds it: the context view, the scene services and
    // WindowFactory with the coins window and the rate window.
    static void BuildMainContext()
    {
        new GameObject("MainContext").AddComponent<MainContextView>();
        Service<PlayerSave>(); Service<SoundService>(); Service<GeneralParametersProvider>();
        Service<IQConfigProvider>(); Service<ApplicationFocussService>(); Service<SocialServicesContainer>();
        Service<LevelManager>(); Service<GamePlayControllerScript>();

        var coins = EngineHost.CreatePrefab("CoinsIAPWindow");
        var coinsView = coins.AddComponent<CoinsIAPWindow>();
        EngineHost.SetField(coinsView, "window", coins.AddComponent<TweenWindow>());
        var never = Child(coins, "Never");
        never.AddComponent<Button>();
        EngineHost.SetField(never.AddComponent<CoinsIAPWindowNeverButton>(), "iapWindow", coinsView);

        var rate = EngineHost.CreatePrefab("RateWindow");
        var rateWindow = rate.AddComponent<TweenWindow>();
        Child(rate, "Give5").AddComponent<Button>().gameObject.AddComponent<Give5Button>();

        var factory = Service<WindowFactory>();
        EngineHost.SetField(factory, "coinsIAPWindowPrefab", coinsView);
        EngineHost.SetField(factory, "rateWindowPrefab", rateWindow);
    }

    // Boots MainContext for a new player; the first frame initializes the save.
    static PlayerSave Boot()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "main-tests-" + Guid.NewGuid()));
        EngineHost.RegisterScene("MainContext", BuildMainContext);
        EngineHost.RegisterScene("GDPR", () => new GameObject("GDPRScreen"));
        EngineHost.Boot("MainContext");
        EngineHost.Frame();
        return UnityEngine.Object.FindObjectOfType<PlayerSave>();
    }

    [Fact]
    public void BootOpensGdprForANewPlayer()
    {
        Boot();
        for (int i = 0; i < 5 && !EngineHost.LoadedScenes().Contains("GDPR"); i++) EngineHost.Frame();
        Assert.Contains("GDPR", EngineHost.LoadedScenes());
    }

    [Fact]
    public void CoinsWindowNeverButtonSavesIapWindowDisabled()
    {
        IPlayerSave save = Boot();
        Assert.True(save.iapWindowEnabled);
        var factory = UnityEngine.Object.FindObjectOfType<WindowFactory>();
        factory.CreateCoinsIAPWindow("clicked").Show();
        PointerHost.Click(UnityEngine.Object.FindObjectOfType<CoinsIAPWindowNeverButton>().gameObject);
        Assert.False(save.iapWindowEnabled);
    }

    [Fact]
    public void DueRateMessageOpensTheRateWindowOncePerDay()
    {
        IPlayerSave save = Boot();
        save.levelsPlayed = 3;
        var signal = UnityEngine.Object.FindObjectOfType<ApplicationFocussService>().tryShowAdSignal;
        signal.Dispatch(false);
        signal.Dispatch(false);
        Assert.Equal(Today, save.lastRateMessageShown);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Give5ButtonMediator>());
    }

    [Fact]
    public void WithoutRateMessageAReadyInterstitialIsShownAfterTheAdFreeLevelsUnlessNoAds()
    {
        IPlayerSave save = Boot();
        save.rateMessageEnabled = false;
        var ads = new ReadyAdService();
        var focus = UnityEngine.Object.FindObjectOfType<ApplicationFocussService>();
        focus.adService = ads;
        var command = new TryShowAdCommand {
            applicationFocussService = focus, adService = ads, playerSave = save,
            generalParametersProvider = UnityEngine.Object.FindObjectOfType<GeneralParametersProvider>(),
            windowFactory = UnityEngine.Object.FindObjectOfType<WindowFactory>() };
        save.levelsPlayed = 2;
        command.Execute();
        save.levelsPlayed = 3;
        command.Execute();
        save.noAds = true;
        command.Execute();
        Assert.Equal(1, ads.interstitials);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Give5ButtonMediator>());
    }

    [Fact]
    public void MergeKeepsTheLastIqLevelAndTheLastTreeLevel()
    {
        var stored = new LevelsData();
        stored.levelsDataList[9].isLocked = false;
        stored.levelsDataList[9].treeLevelsList[9].stars = 2;
        var merged = new LevelsData();
        merged.Merge(stored);
        Assert.False(merged.levelsDataList[9].isLocked);
        Assert.Equal(2, merged.levelsDataList[9].treeLevelsList[9].stars);
        Assert.False(merged.levelsDataList[9].treeLevelsList[9].isLocked);
    }

    [Fact]
    public void StarsRoundOperationsPerTurnUpAndCapAtThree()
    {
        EngineHost.Reset();
        var levelManager = Service<LevelManager>();
        levelManager.setCurrentIqLevel(0);
        levelManager.setCurrentLevelIndex(0);
        var controller = Service<GamePlayControllerScript>();
        foreach (var (operations, stars) in new[] { (3, 1), (4, 2), (7, 3) })
        {
            controller.initializeGamePlay();
            controller.GetLevelSpecs();
            controller.incrementCurrentLevelScore(operations);
            controller.SetCurrentLevelStars();
            Assert.Equal(stars, controller.GetCurrentLevelStars());
        }
        Assert.Equal(3, levelManager.getCurrentLevelStars());
    }
}
