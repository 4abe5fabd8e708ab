/*
 * Boots the host's Program once per Start with a temporary player folder, drives it with
 * Program.Run commands such as click, wait and key, and checks loaded scenes, found GameObjects
 * and what the host prints. Start resets the EngineHost and sets PERSISTENT_DATA_PATH to this
 * instance's folder before each boot. A second Start in the same test therefore reads the save
 * file the first one wrote, which is how persistence across restarts is checked. Output swaps
 * Console.Out for the length of one call and restores it afterwards. Tests in the Engine
 * collection do not run in parallel with each other.
 */
using System;
using System.IO;
using LevelSelection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start of the game as the host runs it (Program.Start, its scene builders, its commands), each test
// with its own player folder.
[Collection("Engine")]
public class HostBootTests
{
    /// <summary>
    /// Path prefixes for the package list, the level buttons and the locked dialog. The trailing
    /// slash lets a child name be appended, and TrimEnd('/') gives the container itself.
    /// </summary>
    const string Packages = "Canvas/LevelSelection/Viewport/Content/";
    const string Levels = "Canvas/Levels/Content/Buttons/";
    const string Dialog = "Canvas/LockedDialog/Dialog/";

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder with this
    /// prefix.
    /// </summary>
    readonly string data = Directory.CreateTempSubdirectory("host-boot-").FullName;

    // A player who has seen GDPR and OnBoarding, as a saved file of an earlier run holds it.
    void SavedPlayer(int coins = 0)
    {
        // Writes the save file directly so the boot skips both first screens. Coins is spliced in
        // as a bare number, so coins 560 gives "coins":560.
        File.WriteAllText(Path.Combine(data, "localSave.json"),
            "{\"isGdprDisplayed\":true,\"isOnBoardingDisplayed\":true,\"coins\":" + coins + "}");
    }

    // A start of the host with this player's folder; the output of the boot.
    string Start()
    {
        // The host is reset and the variable set before Program.Start, so the boot sees this
        // test's folder and none of the previous boot's objects.
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        return Output(() => Program.Start(new string[0]));
    }

    /// <summary>
    /// The command is split on spaces into Program.Run's arguments, so "click Canvas/MainPanel/Yes"
    /// becomes two.
    /// </summary>
    static string Run(string command) => Output(() => Program.Run(command.Split(' ')));

    /// <summary>
    /// Collects everything the action prints. The finally restores the console even when the action
    /// throws, so later output is not swallowed.
    /// </summary>
    static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static GameObject Find(string path) => EngineHost.Find(path);
    static string TextAt(string path) => Find(path).GetComponent<Text>().text;
    /// <summary>
    /// True when the scene is among those the host reports as loaded, not only when it is the sole
    /// one.
    /// </summary>
    static bool Screen(string scene) => System.Linq.Enumerable.Contains(EngineHost.LoadedScenes(), scene);

    [Fact]
    public void BootOpensTheFirstUnseenScreenAndRemembersIt()
    {
        // With no save file, the first boot opens GDPR, and answering Yes and closing moves on to
        // OnBoarding.
        Start();
        Assert.True(Screen("GDPR"));
        Run("click Canvas/MainPanel/Yes");
        Run("click Canvas/YesPanel/Close");
        Assert.True(Screen("OnBoarding"));

        // A second boot on the same folder goes straight to OnBoarding, so the GDPR flag reached
        // the file.
        Start();
        Assert.True(Screen("OnBoarding"));
        for (int i = 0; i < 3; i++) Run("click Canvas/OnBoarding/Dialog/Next");
        Assert.True(Screen("LevelSelector"));

        Start();
        Assert.True(Screen("LevelSelector"));
        Assert.NotNull(Find("MainContext/PlayerSave"));
    }

    [Fact]
    public void GdprAnswersSwitchPanelsLinksOpenAndCloseSaves()
    {
        Start();
        // The link buttons print a [url] line and leave the GDPR screen in place.
        Assert.Contains("[url] https://www.example-studio.com/privacy-policy", Run("click Canvas/MainPanel/PrivacyPolicy"));
        Assert.Contains("[url] https://www.example-studio.com/terms-of-service", Run("click Canvas/MainPanel/Terms"));
        Run("click Canvas/MainPanel/No");
        Assert.False(Find("Canvas/MainPanel").activeSelf);
        Assert.True(Find("Canvas/NoPanel").activeSelf);
        Assert.False(Find("Canvas/YesPanel").activeSelf);
        // No only deactivates MainPanel, so its title text is still readable.
        Assert.Equal("YOUR PRIVACY", TextAt("Canvas/MainPanel/Title"));

        // Declining still marks GDPR as seen, both in the live PlayerSave and in the file on disk.
        Assert.Contains("[scene] loaded OnBoarding", Run("click Canvas/NoPanel/Close"));
        Assert.True(UnityEngine.Object.FindObjectOfType<PlayerSave>().isGdprDisplayed);
        Assert.Contains("\"isGdprDisplayed\":true", File.ReadAllText(Path.Combine(data, "localSave.json")));
    }

    [Fact]
    public void OnBoardingNextWalksThePagesThenOpensLevelSelector()
    {
        // Only GDPR is marked seen, so the boot opens OnBoarding at its first page, tutorial_0.
        File.WriteAllText(Path.Combine(data, "localSave.json"), "{\"isGdprDisplayed\":true}");
        Start();
        var tutorial = Find("Canvas/OnBoarding/Dialog/Tutorial").GetComponent<Image>();
        Assert.Equal("tutorial_0", tutorial.sprite.name);
        Assert.Contains("[sound] buttonClick", Run("click Canvas/OnBoarding/Dialog/Next"));
        Assert.Equal("tutorial_1", tutorial.sprite.name);
        // Each page also swaps the background sprite, not only the tutorial image.
        Assert.Equal("onboarding_background_1", Find("Canvas/Background").GetComponent<Image>().sprite.name);
        Run("click Canvas/OnBoarding/Dialog/Next");
        Assert.Equal("tutorial_2", tutorial.sprite.name);
        Assert.Contains("[scene] loaded LevelSelector", Run("click Canvas/OnBoarding/Dialog/Next"));
        Assert.True(UnityEngine.Object.FindObjectOfType<PlayerSave>().isOnboardingDisplayed);
    }

    [Fact]
    public void PackagesThenTheLevelsOfTheChosenOneWithTheirSavedStars()
    {
        SavedPlayer();
        Start();
        // The stars are set on the live PlayerSave, and the restart below rebuilds the list from
        // what was saved.
        UnityEngine.Object.FindObjectOfType<PlayerSave>().SetLevelTreeStars(0, 0, 2);
        Start();

        var content = Find(Packages.TrimEnd('/')).transform;
        // Ten packages, with only the first unlocked, labelled IQ 10 to IQ 100 in steps of 10 (i =
        // 3 gives IQ 40). Only the first shows the "2 / 10" progress from the stars set before the
        // restart.
        Assert.Equal(10, content.childCount);
        for (int i = 0; i < 10; i++)
        {
            var button = content.GetChild(i).GetComponent<LevelSelectionButton>();
            Assert.Equal(i > 0, button.isLocked);
            Assert.Equal("IQ " + (i + 1) * 10, button.levelText.text);
            Assert.Equal(i == 0 ? "2 / 10" : "", button.passedLevelsText.text);
        }

        // The unlocked package needs no [n] suffix because only one clone has that name.
        Run("click " + Packages + "UnlockedPackage(Clone)");
        Assert.Equal("IQ 10", TextAt("Canvas/Levels/Title"));
        var buttons = Find(Levels.TrimEnd('/')).transform;
        Assert.Equal(10, buttons.childCount);
        var first = buttons.GetChild(0).GetComponent<UnlockedLevelPrefab>();
        Assert.Equal("1", first.levelNumberText.text);
        // Two of the three star images are enabled, matching the 2 stored before the restart.
        Assert.True(first.starOneImage.enabled && first.starTwoImage.enabled && !first.starThreeImage.enabled);
        // With the first level passed, the second is unlocked and the third is locked.
        Assert.NotNull(buttons.GetChild(1).GetComponent<UnlockedLevelPrefab>());
        Assert.NotNull(buttons.GetChild(2).GetComponent<LockedLevelPrefab>());
    }

    [Fact]
    public void LockedPackageOrLevelOpensTheDialogWithItsTextAndPrice()
    {
        SavedPlayer();
        Start();
        // [1] picks the second LockedPackage clone, whose price is 750 against 500 for the first
        // one in the coins test.
        Run("click " + Packages + "LockedPackage(Clone)[1]");
        Run("wait 1");
        Assert.Equal("Finish the previous IQ level or unlock this one with coins.", TextAt(Dialog + "Message"));
        Assert.Equal("750 coins", TextAt(Dialog + "Unlock/Text"));
        // After a one-second wait the dialog has slid in to local y 0, compared to one decimal
        // place.
        Assert.Equal(0, Find("Canvas/LockedDialog").transform.localPosition.y, 1);
        Run("click " + Dialog + "Cancel");

        Run("click " + Packages + "UnlockedPackage(Clone)");
        Run("click " + Levels + "LockedLevel(Clone)");
        Assert.Equal("Finish the previous level or unlock this one with coins.", TextAt(Dialog + "Message"));
        Assert.Equal("30 coins", TextAt(Dialog + "Unlock/Text"));
        // With 0 coins, the 30-coin unlock button is not interactable.
        Assert.False(Find(Dialog + "Unlock").GetComponent<Button>().interactable);
    }

    [Fact]
    public void EscapeGoesBackFromTheLevelsThenOpensTheQuitWindow()
    {
        SavedPlayer();
        Start();
        var packages = Find("Canvas/LevelSelection").transform;
        Vector3 home = packages.position;
        Run("click " + Packages + "UnlockedPackage(Clone)");
        Run("wait 2");
        // Opening a package moves the package list away from its starting position.
        Assert.NotEqual(home, packages.position);
        Run("key Escape");
        Run("wait 2");
        // Escape from the levels slides the list back and sets the current IQ level index to -1.
        Assert.Equal(home, packages.position);
        Assert.Equal(-1, UnityEngine.Object.FindObjectOfType<LevelManager>().getCurrentIqLevelIndex());

        // With no package open, a second Escape spawns the quit window. Its Quit button prints
        // [quit] and sets QuitRequested.
        Run("key Escape");
        Assert.True(Find("ApplicationQuitWindow(Clone)").activeInHierarchy);
        Assert.Contains("[quit]", Run("click ApplicationQuitWindow(Clone)/Panel/Quit"));
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void CoinsUnlockAPackageAndALevelWhenEnough()
    {
        // 560 coins cover the 500-coin first locked package but not the 750-coin second one.
        SavedPlayer(coins: 560);
        Start();
        Run("click " + Packages + "LockedPackage(Clone)[1]");
        Assert.False(Find(Dialog + "Unlock").GetComponent<Button>().interactable);
        Run("click " + Dialog + "Cancel");
        Run("wait 2");
        // Cancel slides the dialog out above the screen height.
        Assert.True(Find("Canvas/LockedDialog").transform.localPosition.y > Scenes.ScreenHeight);

        Run("click " + Packages + "LockedPackage(Clone)");
        Run("wait 2");
        // Unlock spends 500 and opens IQ 20's levels directly, leaving 560 - 500 = 60 coins.
        Assert.Contains("[analytics] iqPackageUnlockButtonClicked coinsSpent=500", Run("click " + Dialog + "Unlock"));
        Assert.Equal("IQ 20", TextAt("Canvas/Levels/Title"));
        Assert.Equal("60", TextAt("Canvas/CoinsView/Coins"));
        Assert.False(Find(Packages.TrimEnd('/')).transform.GetChild(1).GetComponent<LevelSelectionButton>().isLocked);

        Run("wait 2");
        Run("click " + Levels + "LockedLevel(Clone)");
        Run("wait 2");
        // A level unlock in IQ 20 costs 60, exactly the coins left, against 30 in IQ 10.
        Assert.Contains("[analytics] levelUnlockButtonClicked coinsSpent=60", Run("click " + Dialog + "Unlock"));
        Assert.NotNull(Find(Levels.TrimEnd('/')).transform.GetChild(1).GetComponent<UnlockedLevelPrefab>());
        Start();
        // After a restart the coins are 0 and the unlocked level has no stars, so the spending was
        // saved and unlocking granted no stars.
        Assert.Equal(0, UnityEngine.Object.FindObjectOfType<PlayerSave>().coins);
        Assert.Equal(0, UnityEngine.Object.FindObjectOfType<PlayerSave>().GetLevelTreeStars(1, 1));
    }

    [Fact]
    public void AnUnlockedLevelLoadsGameplayAndItsUI()
    {
        SavedPlayer();
        Start();
        Run("click " + Packages + "UnlockedPackage(Clone)");
        // One click on an unlocked level loads both Gameplay and GameplayUI.
        string output = Run("click " + Levels + "UnlockedLevel(Clone)");
        Assert.Contains("[scene] loaded Gameplay", output);
        Assert.Contains("[scene] loaded GameplayUI", output);
    }
}
