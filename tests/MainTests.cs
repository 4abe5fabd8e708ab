/*
 * Boots the game through Program.Start for a new player, then checks when an interstitial ad is
 * shown, how saved level data and scores merge, and how operations turn into stars. Each boot or
 * bare service starts from EngineHost.Reset, so nothing from an earlier run leaks in. The ad check
 * builds TryShowAdCommand by hand and gives it the stub ad service, so the interstitial count can
 * be read directly. The Engine collection keeps these tests from running in parallel with the
 * other classes that share the host.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MainTests
{
    /// <summary>
    /// Stub that always reports an ad as ready and counts ShowInterstitial calls in interstitials,
    /// so the ad decision can be checked without a real ad network.
    /// </summary>
    class ReadyAdService : BI.Ads.IAdService
    {
        public int interstitials;
        public bool isAdReady => true;
        public event Action OnRewardedFinish;
        public event Action OnAdClose;
        public void ShowRewarded() { }
        public void ShowInterstitial() { interstitials++; }
    }

    /// <summary>
    /// Creates a GameObject named after the component type and adds one T, which gives a bare
    /// service outside any scene.
    /// </summary>
    static T Service<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    // Boots the game as the host does, for a new player.
    static PlayerSave Boot()
    {
        EngineHost.Reset();
        // The GUID suffix gives each boot its own empty save directory, so the booted player is
        // always new.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "main-tests-" + Guid.NewGuid()));
        Program.Start(new string[0]);
        // Returns the first PlayerSave the booted game holds.
        return UnityEngine.Object.FindObjectOfType<PlayerSave>();
    }

    [Fact]
    public void WithoutRateMessageAReadyInterstitialIsShownAfterTheAdFreeLevelsUnlessNoAds()
    {
        IPlayerSave save = Boot();
        // With the rate message off, no Give5ButtonMediator may appear, which the last assertion
        // checks.
        save.rateMessageEnabled = false;
        var ads = new ReadyAdService();
        var focus = UnityEngine.Object.FindObjectOfType<ApplicationFocussService>();
        // The focus service and the command share the same stub, so both see one ad source.
        focus.adService = ads;
        var command = new TryShowAdCommand {
            applicationFocussService = focus, adService = ads, playerSave = save,
            generalParametersProvider = UnityEngine.Object.FindObjectOfType<GeneralParametersProvider>(),
            windowFactory = UnityEngine.Object.FindObjectOfType<WindowFactory>() };
        // Expected trace: 2 levels played shows nothing, 3 levels shows one interstitial, and once
        // noAds is set nothing more is shown, so the total is 1.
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
        // Index 9 of both lists is the last entry. Unlocking it and giving its last tree level 2
        // stars in the stored copy must carry over into a fresh LevelsData.
        var stored = new LevelsData();
        stored.levelsDataList[9].isLocked = false;
        stored.levelsDataList[9].treeLevelsList[9].stars = 2;
        var merged = new LevelsData();
        merged.Merge(stored);
        Assert.False(merged.levelsDataList[9].isLocked);
        Assert.Equal(2, merged.levelsDataList[9].treeLevelsList[9].stars);
        // Only stars were set on this tree level, yet after the merge it is expected to be
        // unlocked.
        Assert.False(merged.levelsDataList[9].treeLevelsList[9].isLocked);
    }

    [Fact]
    public void MergeKeepsTheHigherScoreAndMaxIq()
    {
        // Each Merge keeps the larger value: cloud score 5 against 3 keeps 5, and 100 against 90
        // keeps 100; local 100 against 90 keeps 100.
        var cloud = new CloudSaveData { score = 5, maxIqReported = 100 };
        cloud.Merge(new CloudSaveData { score = 3, maxIqReported = 90 });
        var local = new LocalSaveData { maxIqReported = 100 };
        local.Merge(new LocalSaveData { maxIqReported = 90 });
        Assert.Equal((5, 100, 100), (cloud.score, cloud.maxIqReported, local.maxIqReported));
    }

    [Fact]
    public void StarsRoundOperationsPerTurnUpAndCapAtThree()
    {
        EngineHost.Reset();
        var levelManager = Service<LevelManager>();
        levelManager.setCurrentIqLevel(0);
        levelManager.setCurrentLevelIndex(0);
        var controller = Service<GamePlayControllerScript>();
        // Each pass restarts the level and adds that many operations: 3 gives 1 star, 4 gives 2
        // and 7 gives 3, the cap.
        foreach (var (operations, stars) in new[] { (3, 1), (4, 2), (7, 3) })
        {
            controller.initializeGamePlay();
            controller.GetLevelSpecs();
            controller.incrementCurrentLevelScore(operations);
            controller.SetCurrentLevelStars();
            Assert.Equal(stars, controller.GetCurrentLevelStars());
        }
        // After all passes the level manager reports 3 stars for the current level.
        Assert.Equal(3, levelManager.getCurrentLevelStars());
    }
}
