// Tests of the maker's framework stand-ins that the game leans on: saves, remote config, localization
// and windows.
using System;
using System.IO;
using BI.Backend;
using BI.Localization;
using BI.Save;
using BI.Windows;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FrameworkTests
{
    public class WindowA : Window { }
    public class WindowB : Window { }

    public FrameworkTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "bi-tests-" + Guid.NewGuid().ToString("N")));
        EngineHost.Reset();
    }

    static PlayerSave NewSession()
    {
        var save = new GameObject("PlayerSave").AddComponent<PlayerSave>();
        save.onPlayerSaveChangeSignal = new OnPlayerSaveChangeSignal();
        ((IPlayerSave)save).Initialize(new CloudSaveService(), new LocalSaveService());
        return save;
    }

    [Fact]
    public void SaveRoundTripsAndFirstRunUnlocksFirstLevel()
    {
        IPlayerSave first = NewSession();
        Assert.False(first.GetIsIqLevelLocked(0));
        Assert.True(first.GetIsIqLevelLocked(1));
        first.coins = 30;
        first.SetLevelTreeStars(0, 0, 2);

        IPlayerSave second = NewSession();
        Assert.Equal(30, second.coins);
        Assert.Equal(2, second.GetLevelTreeStars(0, 0));
        Assert.Equal(0, second.GetLevelTreeStars(0, 1));
    }

    [Fact]
    public void CloudProgressAheadOfLocalIsTakenOnLoad()
    {
        var cloud = new CloudSaveData();
        cloud.levelsData.SetLevelTreeStars(0, 0, 3);
        cloud.levelsData.SetLevelTreeStars(0, 1, 3);
        cloud.coins = 7;
        new CloudSaveService().Save(cloud);

        IPlayerSave save = NewSession();
        Assert.Equal(3, save.GetLevelTreeStars(0, 1));
        Assert.Equal(7, save.coins);
    }

    [Fact]
    public void RemoteConfigReadsFileElseDefault()
    {
        string path = Path.Combine(Path.GetTempPath(), "bi-rc-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(path, "{\"adsOnFocussEnabled\": true, \"hintsCTAWaitTime\": 4.5}");
        Environment.SetEnvironmentVariable("REMOTE_CONFIG_PATH", path);
        try
        {
            Assert.True(RemoteConfig.GetBool("adsOnFocussEnabled", false));
            Assert.Equal(4.5f, RemoteConfig.GetFloat("hintsCTAWaitTime", defaultValue: -1));
            Assert.Equal(-1f, RemoteConfig.GetFloat("missing", defaultValue: -1));
            Assert.False(RemoteConfig.GetBool("hintsCTAWaitTime", false));
        }
        finally
        {
            Environment.SetEnvironmentVariable("REMOTE_CONFIG_PATH", null);
            File.Delete(path);
        }
    }

    [Fact]
    public void LocalizationReadsTableAndFallsBackToKey()
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "ZzFrameworkTest");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "en.txt"), "ZZ_TEST_KEY,\"Unlock it, now\"\n");
        try
        {
            Assert.Equal("Unlock it, now", LocalizationService.GetLocalization("ZZ_TEST_KEY", false));
            Assert.Equal("UNLOCK IT, NOW", LocalizationService.GetLocalization("ZZ_TEST_KEY"));
            Assert.Equal("ZZ_NO_SUCH_KEY", LocalizationService.GetLocalization("ZZ_NO_SUCH_KEY", false));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void HideAllHidesOnlyThatType()
    {
        GameObject a = null, b = null;
        EngineHost.RegisterScene("Windows", () =>
        {
            a = new GameObject("A"); a.AddComponent<WindowA>();
            b = new GameObject("B"); b.AddComponent<WindowB>();
        });
        EngineHost.Boot("Windows");

        WindowManager.HideAll<WindowA>();

        Assert.False(a.activeInHierarchy);
        Assert.True(b.activeInHierarchy);
    }

    [Fact]
    public void TweenWindowHidesAfterItsOutAnimation()
    {
        GameObject go = null;
        EngineHost.RegisterScene("Tween", () => { go = new GameObject("Info"); go.AddComponent<InfoWindow>(); });
        EngineHost.Boot("Tween");
        var window = go.GetComponent<InfoWindow>();

        window.Show();
        window.Hide();
        Assert.True(go.activeInHierarchy);
        for (int i = 0; i < 30; i++) EngineHost.Frame();
        Assert.False(go.activeInHierarchy);
    }
}
