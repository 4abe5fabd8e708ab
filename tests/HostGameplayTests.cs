/*
 * Boots the host with a fresh player folder per Start, or the same folder again through Restart,
 * enters IQ 10 level 1 through LevelSelector clicks and frame steps, then drives pieces, the menu,
 * stores, social buttons and the map editor with host commands. Restart clears the host and the
 * GamePlayControllerScript singleton before Program.Start, and Game reads that static anew on each
 * use. Match and MatchOne set the private target through EngineHost.SetField to what the chosen
 * pieces produce, so a selection matches whatever values the grid was built with. Binder reads the
 * context's non-public injectionBinder by reflection to fetch bound models and signals. Output
 * captures console lines such as [sound], [analytics] and [social].
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using strange.extensions.context.impl;
using strange.framework.api;
using BI.Localization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The level, its UI and the map editor through the scenes as the host builds them, driven by host commands.
[Collection("Engine")]
public class HostGameplayTests
{
    /// <summary>
    /// Read on each use because each level load sets a new instance.
    /// </summary>
    static GamePlayControllerScript Game => GamePlayControllerScript.instance;

    static void Start(params string[] args)
    {
        // A new GUID folder gives each Start a player with no save file.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "host-gameplay-" + Guid.NewGuid()));
        Restart(args);
    }

    // A new start of the same player.
    static void Restart(params string[] args)
    {
        EngineHost.Reset();
        // Cleared so Game does not keep returning the previous boot's controller until the new
        // level sets it.
        GamePlayControllerScript.instance = null;
        Program.Start(args);
    }

    // A new player (or the same one again) picks IQ 10, level 1 in the LevelSelector.
    static void StartLevel(bool newPlayer = true)
    {
        if (newPlayer) Start(); else Restart();
        EnterLevel();
    }

    static void EnterLevel()
    {
        // Loading LevelSelector directly skips the GDPR and OnBoarding screens a new player would
        // see first.
        SceneManager.LoadScene("LevelSelector");
        Program.Run("frames", "2");
        Program.Run("click", "Canvas/LevelSelection/Viewport/Content/UnlockedPackage(Clone)");
        // Frames are stepped between clicks so each screen is built and settled before the next
        // path is looked up.
        Program.Run("frames", "40");
        Program.Run("click", "Canvas/Levels/Content/Buttons/UnlockedLevel(Clone)");
        Program.Run("frames", "3");
    }

    static GameObject Find(string path) => EngineHost.Find(path);
    /// <summary>
    /// Names are column then row from the bottom: Piece0_0 is the lowest piece of column 0.
    /// </summary>
    static GamePiece Piece(int x, int y) => Find("Grid/Piece" + x + "_" + y).GetComponent<GamePiece>();
    static string Text(string path) => Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Year times 1000 plus the day of the year, so day 45 of year Y gives Y*1000+45. It is
    /// compared with PlayerSave.lastRateMessageShown.
    /// </summary>
    static int Today => DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;

    /// <summary>
    /// Folds a piece into a running value by its operator. Any operator other than +, - or * is
    /// taken as integer division. From 0, a +3 piece gives 3, and a *4 piece after it gives 12.
    /// </summary>
    static int Apply(int sum, GamePiece p) =>
        p.pieceOperator == "+" ? sum + p.pieceValue : p.pieceOperator == "-" ? sum - p.pieceValue :
        p.pieceOperator == "*" ? sum * p.pieceValue : sum / p.pieceValue;

    // The target becomes what the two bottom pieces of column x give; down on one, enter the other, up.
    static void Match(int x)
    {
        // The target is folded in the same order as the drag, bottom piece first, so the down,
        // enter and up chain yields exactly it.
        EngineHost.SetField(Game, "intCurrentNumberToMatch", Apply(Apply(0, Piece(x, 0)), Piece(x, 1)));
        Program.Run("mouse", "Grid/Piece" + x + "_0", "down");
        Program.Run("mouse", "Grid/Piece" + x + "_1", "enter");
        Program.Run("mouse", "Grid/Piece" + x + "_0", "up");
    }

    // The target becomes what the bottom piece of column x gives alone; a press on it.
    static void MatchOne(int x)
    {
        EngineHost.SetField(Game, "intCurrentNumberToMatch", Apply(0, Piece(x, 0)));
        Program.Run("mouse", "Grid/Piece" + x + "_0", "down");
        Program.Run("mouse", "Grid/Piece" + x + "_0", "up");
    }

    // Opens the menu, or closes it when open.
    static void OpenMenu()
    {
        // The menu button toggles, and the one-second wait lets the menu finish moving.
        Program.Run("click", "GameplayUI/MenuButton");
        Program.Run("wait", "1");
    }

    /// <summary>
    /// injectionBinder is non-public on Context, so reflection reads it from the MainContextView
    /// found in the loaded scenes.
    /// </summary>
    static IInstanceProvider Binder() => (IInstanceProvider)typeof(Context).GetProperty("injectionBinder", BindingFlags.NonPublic | BindingFlags.Instance)
        .GetValue(UnityEngine.Object.FindObjectOfType<MainContextView>().context);

    // What run prints.
    static string Output(Action run)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Keeps only [social] lines, trimmed and in printed order, so tests can compare the exact
    /// sequence.
    /// </summary>
    static string[] Social(string output) => output.Split('\n').Where(l => l.StartsWith("[social]")).Select(l => l.Trim()).ToArray();

    [Fact]
    public void LevelStartsWithTargetPiecesAndRunningTimers()
    {
        StartLevel();
        // The target shown on screen equals the controller's value, and the level starts with 15
        // pieces.
        Assert.Equal(Game.GetCurrentNumberToMatch().ToString(), Text("GameplayUI/TopPanel/Target"));
        Assert.Equal(15, Find("Grid").transform.childCount);
        Assert.EndsWith(Piece(0, 0).pieceValue.ToString(), Find("Grid/Piece0_0/label").GetComponent<TextMesh>().text);
        Program.Run("wait", "1.5");
        // After 1.5 s the timer shows whole seconds, 00:01.
        Assert.Equal("00:01", Text("GameplayUI/TopPanel/TimeElapsed/Timer"));
        // At 1.5 s of the 6 s row interval the fill is about 1.5 / 6 = 0.25, above 0.2.
        Assert.True(Find("GameplayUI/SpawnTimers/leftTimerImage").GetComponent<Image>().fillAmount > 0.2f);
        Program.Run("wait", "5"); // a row every 6 s at IQ 10 level 1
        // After 6.5 s in total a row has come in, so column 0 now holds a piece at row 3.
        Assert.NotNull(Find("Grid/Piece0_3"));
    }

    [Fact]
    public void MatchClearsPiecesDropsTheOnesAboveAndFillsTheTurnBar()
    {
        StartLevel();
        var above = Piece(0, 2);
        // A two-piece match scores 10, and the piece that was third from the bottom drops to row 0
        // because both pieces under it were cleared.
        Match(0);
        Assert.Equal(10, Game.GetCurrentLevelScore());
        Assert.Same(above, Piece(0, 0));
        Program.Run("wait", "0.5");
        // One of the three turns the level needs fills a third of the turn bar.
        Assert.Equal(1 / 3f, Find("GameplayUI/TopPanel/TurnBar").GetComponent<Image>().fillAmount, 3);

        Program.Run("mouse", "Grid/Piece1_0", "down");
        // A pressed piece stays in pressedPieces until RestartSelection empties the list.
        Assert.Single(Game.grid.pressedPieces);
        Program.Run("click", "GameplayUI/RestartSelection");
        Assert.Empty(Game.grid.pressedPieces);
    }

    [Fact]
    public void WinningShowsTheResultsDialogAndNextLevelLoadsIt()
    {
        var output = Output(() =>
        {
            StartLevel();
            Game.playerSave.SetLevelTreeStars(0, 9, 1); // the last levels of the first and the last IQ passed
            Game.playerSave.SetLevelTreeStars(9, 9, 1);
            Match(0); Match(1); Match(2);
            Program.Run("wait", "1");
        });
        // Three two-piece matches pass the level and score 3 × 10 = 30.
        Assert.Equal("IS_PASSED", Game.GetGameState());
        // The results dialog has slid in to local y 0.
        Assert.Equal(0, Find("GameplayUI/LevelResults").transform.localPosition.y, 1);
        Assert.Equal("30", Text("GameplayUI/LevelResults/Dialog/Score"));
        // 6 operations over 3 turns: 2 stars
        Assert.Equal(LocalizationService.GetLocalization("LEVEL_RESULT_2"), Text("GameplayUI/LevelResults/Dialog/Result"));
        Assert.Equal("star_1", Find("GameplayUI/LevelResults/Dialog/Star1").GetComponent<Image>().sprite.name);
        Assert.Equal("star_0", Find("GameplayUI/LevelResults/Dialog/Star2").GetComponent<Image>().sprite.name);
        Assert.Contains("[social] ReportProgress ACHIEVEMENT_ID_IQ_1 100", output);
        Assert.Contains("[social] ReportProgress ACHIEVEMENT_ID_IQ_10 100", output);
        Assert.DoesNotContain("ACHIEVEMENT_ID_IQ_2 ", output);

        // The Action button of a passed level moves on to level index 1 and play resumes.
        Program.Run("click", "GameplayUI/LevelResults/Dialog/Action");
        Program.Run("frames", "2");
        Assert.Equal(1, Game.levelManager.getCurrentLevelIndex());
        Assert.Equal("IS_PLAYING", Game.GetGameState());
    }

    [Fact]
    public void OnePieceMatchesCountOneOperationEachAndWinWithOneStar()
    {
        StartLevel();
        MatchOne(0);
        // A one-piece match scores 5, half a two-piece match. Three of them make 3 operations over
        // 3 turns, which earns one star.
        Assert.Equal(5, Game.GetCurrentLevelScore());
        MatchOne(1); MatchOne(2);
        Program.Run("wait", "1");
        Assert.Equal("IS_PASSED", Game.GetGameState());
        Assert.Equal(LocalizationService.GetLocalization("LEVEL_RESULT_1"), Text("GameplayUI/LevelResults/Dialog/Result"));
        Assert.Equal("star_1", Find("GameplayUI/LevelResults/Dialog/Star0").GetComponent<Image>().sprite.name);
        Assert.Equal("star_0", Find("GameplayUI/LevelResults/Dialog/Star1").GetComponent<Image>().sprite.name);
    }

    // A piece being cleared stays out of the selection: the piece that fell into its cell keeps its place.
    [Fact]
    public void APieceBeingClearedStaysOutOfTheSelection()
    {
        StartLevel();
        // 30 coins are enough for Eliminate, which leaves a ClearedPiece in the grid while it
        // goes.
        Game.playerSave.coins = 30;
        Program.Run("click", "GameplayUI/PowerUps/Eliminate");
        var cleared = Find("Grid/ClearedPiece").GetComponent<GamePiece>();
        var fallen = Piece(cleared.X, 0);
        EngineHost.SetField(Game, "intCurrentNumberToMatch", Apply(Apply(0, cleared), fallen));
        Program.Run("mouse", "Grid/ClearedPiece", "down");
        Program.Run("mouse", "Grid/Piece" + cleared.X + "_0", "enter");
        Program.Run("mouse", "Grid/Piece" + cleared.X + "_0", "up");
        // The drag from the cleared piece to the one that fell into its column selects nothing and
        // scores nothing.
        Assert.Empty(Game.grid.pressedPieces);
        Assert.Equal(0, Game.GetCurrentLevelScore());
        Program.Run("wait", "6");
        // Six seconds later a row has come in and moved the fallen piece up to row 1, so it kept
        // its cell.
        Assert.Same(fallen, Piece(cleared.X, 1));
    }

    [Fact]
    public void PowerUpsWithCoinsSpendThemAndDoTheirWork()
    {
        StartLevel();
        // 70 coins pay for all three power-ups: 70 - 30 = 40 after Eliminate, then 40 - 20 = 20
        // after summation, then 20 - 20 = 0 after slow-down.
        Game.playerSave.coins = 70;
        var above = Piece(0, 1);
        Assert.Contains("[sound] eliminateCubes", Output(() => Program.Run("click", "GameplayUI/PowerUps/Eliminate")));
        // Eliminate removes column 0's bottom piece. Row 1 falls to row 0, and row 2 is left
        // empty.
        Assert.Same(above, Piece(0, 0));
        Assert.Null(Find("Grid/Piece0_2"));
        Assert.Equal(40, Game.playerSave.coins);
        Program.Run("click", "GameplayUI/PowerUps/ShowSummation");
        Assert.True(Find("GameplayUI/Summation").activeSelf);
        Assert.Equal(20, Game.playerSave.coins);
        Program.Run("click", "GameplayUI/PowerUps/SlowDown");
        // Slow-down halves Time.timeScale.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("0", Text("GameplayUI/TopPanel/Coins/Value"));
    }

    // The menu button and Escape pause; a touch on the covered panel resumes; Escape while paused leaves the
    // level; the menu opened over a failed level leaves its state as it is.
    [Fact]
    public void MenuAndEscapePauseTheCoveredPanelResumesAndEscapeWhilePausedLeaves()
    {
        StartLevel();
        bool Covered() => Find("GameplayUI/TouchPanel").GetComponent<TouchPanelView>().covered;
        OpenMenu();
        Assert.True(Covered());
        Assert.Equal("IS_PAUSED", Game.GetGameState());
        // A click on the covering touch panel uncovers it, turns the menu button off and resumes
        // play.
        Program.Run("click", "GameplayUI/TouchPanel");
        Assert.False(Covered());
        Assert.False(Find("GameplayUI/MenuButton").GetComponent<MenuButtonView>().on);
        Assert.Equal("IS_PLAYING", Game.GetGameState());

        // 31 s of play fills a column and fails the level, as the full-column test shows.
        Program.Run("wait", "31");
        string failed = Game.GetGameState();
        // Opening and closing the menu over the failed level leaves its state unchanged instead of
        // moving it to paused or playing.
        OpenMenu();
        OpenMenu();
        Assert.Equal(failed, Game.GetGameState());

        // On a failed level, Action restarts it, so the Escapes that follow act on a running
        // level.
        Program.Run("click", "GameplayUI/LevelResults/Dialog/Action");
        Program.Run("frames", "3");
        Program.Run("key", "Escape");
        Assert.True(Covered());
        Assert.Equal("IS_PAUSED", Game.GetGameState());
        Program.Run("key", "Escape");
        Program.Run("frames", "1");
        Assert.Contains("LevelSelector", EngineHost.LoadedScenes());
    }

    // The in-game menu hidden again while hidden comes back to its place when the menu closes.
    [Fact]
    public void IngameMenuHiddenTwiceComesBackToItsPlace()
    {
        StartLevel();
        var menu = Find("GameplayUI/IngameMenu").transform;
        var shown = menu.position;
        OpenMenu();
        Program.Run("click", "GameplayUI/PowerUps/Eliminate"); // no coins: the coins window opens the menu again
        Program.Run("wait", "1");
        OpenMenu();
        // Compared in world space against the position taken before the first open.
        Assert.Equal(shown, menu.position);
    }

    [Fact]
    public void FullColumnFailsTheLevelOnceWithTryAgain()
    {
        StartLevel();
        Program.Run("wait", "31"); // 4 rows fill the 7, the 5th cannot enter
        Assert.NotEqual("IS_PLAYING", Game.GetGameState());
        Assert.Equal(LocalizationService.GetLocalization("TRY_AGAIN"), Text("GameplayUI/LevelResults/Dialog/Action/Text"));
        // The failure counts one played level, not one per frame while the column stays full.
        Assert.Equal(1, Game.playerSave.levelsPlayed);
    }

    [Fact]
    public void RemoveAdsOpensTheStoreWindowAndAnUnpaidBuyEndsInTheErrorWindow()
    {
        StartLevel();
        OpenMenu();
        // The store window opens from the open menu's RemoveAds button.
        Program.Run("click", "GameplayUI/BottomPanel/RemoveAds");
        Assert.True(Find("IAPWindow(Clone)").activeSelf);
        Program.Run("click", "IAPWindow(Clone)/Panel/NoAds");
        Program.Run("frames", "30");
        // With StandInStore.paid false, the purchase ends within 30 frames in the error window,
        // the store window closes and noAds stays false.
        Assert.True(Find("ErrorWindow(Clone)").activeSelf);
        Assert.False(Find("IAPWindow(Clone)").activeSelf);
        Assert.False(Game.playerSave.noAds);
    }

    [Fact]
    public void PaidRemoveAdsSavesNoAdsReportsOnceAndTurnsTheButtonOff()
    {
        StartLevel();
        OpenMenu();
        Program.Run("click", "GameplayUI/BottomPanel/RemoveAds");
        // paid is static, so the finally resets it and keeps it from affecting the tests that
        // follow.
        StandInStore.paid = true;
        string output;
        try { output = Output(() => { Program.Run("click", "IAPWindow(Clone)/Panel/NoAds"); Program.Run("frames", "30"); }); }
        finally { StandInStore.paid = false; }
        Assert.True(Game.playerSave.noAds);
        // Exactly one itemBought line is printed over the 30 frames after the purchase.
        Assert.Single(output.Split('\n'), l => l.StartsWith("[analytics] itemBought"));
        Assert.False(Find("IAPWindow(Clone)").activeSelf);
        Assert.False(Find("GameplayUI/BottomPanel/RemoveAds").GetComponent<Button>().interactable);

        // Another no-ads product bought by a player who has no-ads reports nothing.
        UnityEngine.Object.FindObjectOfType<WindowFactory>().CreateIAPWindow("clicked").Show();
        StandInStore.paid = true;
        try { output = Output(() => Program.Run("click", "IAPWindow(Clone)[1]/Panel/NoAds2")); }
        finally { StandInStore.paid = false; }
        Assert.DoesNotContain("[analytics] itemBought", output);
    }

    [Fact]
    public void SoundButtonCyclesBothSfxMusicNone()
    {
        StartLevel();
        OpenMenu();
        var view = Find("GameplayUI/BottomPanel/Sound").GetComponent<SoundButtonView>();
        var modes = Enumerable.Range(0, 4).Select(_ =>
        {
            Program.Run("click", "GameplayUI/BottomPanel/Sound");
            return view.mMode + ":" + Game.playerSave.sfxEnabled + "," + Game.playerSave.musicEnabled;
        }).ToArray();
        // Starting from Both, four clicks cycle through Sfx, Music, None and back to Both. Each
        // mode sets the two saved flags as the pairs show.
        Assert.Equal(new[] { "Sfx:True,False", "Music:False,True", "None:False,False", "Both:True,True" }, modes);
    }

    [Fact]
    public void SoundSwitchedOffStaysOffFromTheFirstScreenAfterARestart()
    {
        // The first boot prints buttonClick. Three clicks from Both reach None, and the restart of
        // the same player prints no [sound] line at all, so the saved flags apply before the first
        // sound.
        Assert.Contains("[sound] buttonClick", Output(() => StartLevel()));
        OpenMenu();
        for (int i = 0; i < 3; i++) Program.Run("click", "GameplayUI/BottomPanel/Sound");
        Assert.DoesNotContain("[sound]", Output(() => StartLevel(false)));
    }

    [Fact]
    public void MapEditorGivesTileIdsConnectsTilesAndPlaysTheEditedMap()
    {
        // The MapEditor argument boots into the editor scene.
        Start("MapEditor");
        var tiles = Enumerable.Range(0, 6).Select(i => Find("MapEditor/EditorMap/Tiles/Tile" + i).GetComponent<EditorTileView>()).ToArray();
        // The six tile ids are exactly 0 to 5, in any order and with no duplicate.
        Assert.Equal(Enumerable.Range(0, 6), tiles.Select(t => t.id).OrderBy(id => id));
        Program.Run("click", "MapEditor/EditorMap/Tiles/Tile0");
        Program.Run("click", "MapEditor/EditorMap/Tiles/Tile1");
        // Clicking one tile and then another links them both ways, while the first tile holds a
        // single connection view.
        Assert.True(tiles[0].HasConnection(tiles[1].id) && tiles[1].HasConnection(tiles[0].id));
        Assert.Single(tiles[0].connectionViews);
        Program.Run("click", "MapEditor/EditorMap/Tiles/Tile0", "middle");

        Program.Run("click", "MapEditor/Buttons/Play");
        Program.Run("frames", "3");
        // Play loads GDPR as a boot would and hands the editor's six tiles to the gameplay
        // wrapper, with level id -1.
        Assert.Contains("GDPR", EngineHost.LoadedScenes());
        var binder = Binder();
        var map = binder.GetInstance<GameplayWrapper>().mapModel;
        Assert.Equal(6, map.tiles.Count);
        Assert.Equal(-1, binder.GetInstance<CurrentGameplayInfo>().currentLevelID);

        // The editor stays: SaveHints stores the played moves as the level's hints and names it.
        binder.GetInstance<HandlePlayerInputSignal>().Dispatch(new PlayerInputData { targetTileID = tiles[1].id });
        Program.Run("click", "MapEditor/Buttons/SaveHints");
        var level = Find("MapEditor").GetComponent<MapEditorController>().currentLoadedLevel;
        Assert.Equal((tiles[0].id, tiles[1].id), (level.hintsData.Single().source, level.hintsData.Single().destination));
        Assert.Equal("level", level.name);
        Program.Run("click", "MapEditor/Buttons/Clear");
        // After Clear there is no loaded level, so SaveHints prints the error instead.
        Assert.Contains("[error] No level specified.", Output(() => Program.Run("click", "MapEditor/Buttons/SaveHints")));
    }

    // A tile clicked twice is deselected: the next two tiles connect. Loading a level over the edited links
    // draws the level's links.
    [Fact]
    public void MapEditorDeselectsATileClickedTwiceAndLoadDrawsTheLevelsLinks()
    {
        Start("MapEditor");
        var tiles = Enumerable.Range(0, 3).Select(i => Find("MapEditor/EditorMap/Tiles/Tile" + i).GetComponent<EditorTileView>()).ToArray();
        // Trace of the clicks: 0 selects, 0 again deselects, 1 selects, and 2 connects to 1, so no
        // 0-1 link is made.
        foreach (int i in new[] { 0, 0, 1, 2 }) Program.Run("click", "MapEditor/EditorMap/Tiles/Tile" + i);
        Assert.False(tiles[0].HasConnection(tiles[1].id));
        Assert.True(tiles[1].HasConnection(tiles[2].id));

        // The level links only tiles 1 and 2. After Load, tile 2 holds exactly one TrailView, and
        // it targets tile 1.
        Find("MapEditor").GetComponent<MapEditorController>().currentLoadedLevel = MapSerializer.Serialize(new List<SerializedTile> {
            new SerializedTile(tiles[1].id, Vector2.zero, new List<ConnectionModel> { new ConnectionModel(tiles[2].id, true, false) }, false),
            new SerializedTile(tiles[2].id, Vector2.one, new List<ConnectionModel> { new ConnectionModel(tiles[1].id, false, false) }, false) }, null);
        Program.Run("click", "MapEditor/Buttons/Load");
        Program.Run("frames", "1");
        Assert.Equal(tiles[1].id, tiles[2].GetComponentsInChildren<TrailView>().Single().targetTileID);
    }

    [Fact]
    public void GpsButtonTogglesSignInLeaderboardsSignInAndANewStartSignsInAgain()
    {
        StartLevel();
        OpenMenu();
        var output = Output(() => { Program.Run("click", "GameplayUI/BottomPanel/GPS"); Program.Run("click", "GameplayUI/BottomPanel/GPS"); });
        // Two GPS clicks sign in and then out, and signing out clears autoAuthenticateSocial.
        Assert.Equal(new[] { "[social] authenticated", "[social] signed out" }, Social(output));
        Assert.False(Game.playerSave.autoAuthenticateSocial);

        // Leaderboards signs in again, sets the flag back, shows the loader and ends with the
        // leaderboard UI as the last social line.
        output = Output(() => Program.Run("click", "GameplayUI/BottomPanel/Leaderboards"));
        Assert.Contains("[analytics] leaderboardsAnalyticsClicked", output);
        Assert.Equal("[social] show leaderboard UI", Social(output).Last());
        Assert.True(Find("LoaderWindow(Clone)").activeSelf);
        Assert.True(Game.playerSave.autoAuthenticateSocial);

        Game.playerSave.score = 42;
        // With the flag set, the restart signs in and reports the score of 42 set before it to the
        // Android leaderboard id, and the GPS button shows gps_on.
        output = Output(() => StartLevel(false));
        Assert.Equal(new[] { "[social] authenticated", "[social] report score 42 to " + LeaderboardsIDcontainer.LEADERBOARD_ID_ANDROID }, Social(output));
        Assert.Equal("gps_on", Find("GameplayUI/BottomPanel/GPS").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ShareButtonSharesAScreenshotTakenWithTheLogoShown()
    {
        StartLevel();
        OpenMenu();
        var logo = Find("GameplayUI/Logo").GetComponent<Image>();
        // Sharing plays the shutter sound, writes screenshot.png to the persistent data path,
        // prints it and reports shareClicked.
        var output = Output(() => Program.Run("click", "GameplayUI/BottomPanel/Share"));
        var screenshot = Path.Combine(Application.persistentDataPath, "screenshot.png");
        Assert.Contains("[sound] cameraShutter", output);
        Assert.Contains("[share] " + screenshot, output);
        Assert.Contains("[analytics] shareClicked", output);
        Assert.True(File.Exists(screenshot));
        Assert.True(Find("LoaderWindow(Clone)").activeSelf);
        // The logo is visible while the shot is taken and fades to alpha 0 within a second.
        Assert.True(logo.color.a > 0.9f);
        Program.Run("wait", "1");
        Assert.Equal(0, logo.color.a);
    }

    [Fact]
    public void FacebookButtonOpensThePageInTheBrowserWhileTheMenuIsOpen()
    {
        StartLevel();
        var facebook = Find("GameplayUI/BottomPanel/Facebook");
        OpenMenu();
        // The Facebook button is at full scale only while the menu is open.
        Assert.Equal(1, facebook.transform.localScale.x, 3);
        var output = Output(() => Program.Run("click", "GameplayUI/BottomPanel/Facebook"));
        Assert.Contains("[url] https://www.facebook.com/", output);
        Assert.Contains("[analytics] facebookIconClicked facebookOpenMode=browser", output);
        OpenMenu();
        // Closing the menu shrinks the button to scale 0 and makes it non-interactable.
        Assert.Equal(0, facebook.transform.localScale.x, 3);
        Assert.False(facebook.GetComponent<Button>().interactable);
    }

    [Fact]
    public void CoinsWindowOfAPowerUpWithoutCoinsNeverSavesItOffAndCloseClosesIt()
    {
        StartLevel();
        Program.Run("click", "GameplayUI/PowerUps/Eliminate");
        // Eliminate with 0 coins opens the coins store window after 30 frames, and
        // iapWindowEnabled is still true.
        Program.Run("frames", "30");
        Assert.True(Find("CoinsIAPWindow(Clone)").activeSelf);
        Assert.True(Game.playerSave.iapWindowEnabled);
        // Never clears iapWindowEnabled, and Close reports coinsIapWindowClosed and hides the
        // window.
        Program.Run("click", "CoinsIAPWindow(Clone)/Panel/Never");
        Assert.False(Game.playerSave.iapWindowEnabled);
        var output = Output(() => Program.Run("click", "CoinsIAPWindow(Clone)/Panel/Close"));
        Program.Run("frames", "30");
        Assert.Contains("[analytics] coinsIapWindowClosed", output);
        Assert.False(Find("CoinsIAPWindow(Clone)").activeSelf);

        // Summation and slow-down without coins: nothing is bought, reported or switched on.
        output = Output(() => { Program.Run("click", "GameplayUI/PowerUps/ShowSummation"); Program.Run("click", "GameplayUI/PowerUps/SlowDown"); });
        Assert.DoesNotContain("[social]", output);
        Assert.DoesNotContain("[sound] showSummation", output);
        Assert.False(Game.isShowingSummationPowerUpActive || Game.isSlowDownPowerUpActive);
        // Twenty coins, the slow-down price, are enough for the same button to work.
        Game.playerSave.coins = 20;
        Program.Run("click", "GameplayUI/PowerUps/SlowDown");
        Assert.Equal(0.5f, Time.timeScale);
    }

    // After the boot's game, a level change asks for an ad: the due rate prompt opens, once a day.
    [Fact]
    public void NextLevelWithTheRatePromptDueOpensTheRateWindowOncePerDay()
    {
        for (int i = 0; i < 2; i++)
        {
            // The first pass boots a new player and the second re-enters a level in the same
            // running host. levelsPlayed 3 makes the prompt due in both.
            if (i == 0) StartLevel(); else EnterLevel();
            Game.playerSave.levelsPlayed = 3;
            Program.Run("click", "GameplayUI/IngameTopMenu/NextLevel");
            Program.Run("wait", "1.1");
            // Both passes find an active RateWindow and today's stamp.
            Assert.True(Find("RateWindow(Clone)").activeSelf);
            Assert.Equal(Today, Game.playerSave.lastRateMessageShown);
        }
        // A single Give5ButtonMediator remains after both passes, so the second window did not add
        // another one.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Give5ButtonMediator>());
    }

    [Fact]
    public void FocusOpensTheDueRateWindowOnlyWithAdsOnFocussFromRemoteConfig()
    {
        string config = Path.Combine(Path.GetTempPath(), "remote-config-" + Guid.NewGuid() + ".json");
        File.WriteAllText(config, "{\"adsOnFocussEnabled\": true}");
        foreach (bool enabled in new[] { false, true })
        {
            // The first boot runs without REMOTE_CONFIG_PATH and the second with the file that
            // sets adsOnFocussEnabled. The finally clears the variable so no later boot reads it.
            Environment.SetEnvironmentVariable("REMOTE_CONFIG_PATH", enabled ? config : null);
            try { Start(); }
            finally { Environment.SetEnvironmentVariable("REMOTE_CONFIG_PATH", null); }
            UnityEngine.Object.FindObjectOfType<PlayerSave>().levelsPlayed = 3;
            var info = Binder().GetInstance<CurrentGameplayInfo>();
            info.startPlayTime = 0;
            // Focus resets startPlayTime from 0 in both passes, but the rate window appears only
            // when the flag is on.
            Program.Run("focus", "true");
            Assert.Equal(enabled, Find("RateWindow(Clone)") != null);
            Assert.NotEqual(0, info.startPlayTime);
        }
        File.Delete(config);
    }

    // Short clicks step the level by 1 (11 times), then 2, 5 and 10; a long press keeps it; the button's
    // scene-change delay (1 s) after the last press, the level loads and the button locks.
    [Fact]
    public void NextLevelButtonStepsTheLevelThenLoadsItAndLocks()
    {
        StartLevel();
        var info = Binder().GetInstance<CurrentGameplayInfo>();
        int start = info.currentLevelID, seed = -1;
        // seed stays -1 until MapGenerated fires.
        Binder().GetInstance<MapGeneratorWrapper>().MapGenerated += (map, s) => seed = s;
        var button = Find("GameplayUI/IngameTopMenu/NextLevel").GetComponent<Button>();
        var steps = Enumerable.Range(0, 32).Select(_ =>
        {
            int before = info.currentLevelID;
            Program.Run("click", "GameplayUI/IngameTopMenu/NextLevel");
            return info.currentLevelID - before;
        }).ToArray();
        // The 32 clicks step by 11 × 1 + 10 × 2 + 10 × 5 + 1 × 10 = 11 + 20 + 50 + 10 = 91.
        Assert.Equal(Enumerable.Repeat(1, 11).Concat(Enumerable.Repeat(2, 10)).Concat(Enumerable.Repeat(5, 10)).Append(10), steps);
        Program.Run("hold", "GameplayUI/IngameTopMenu/NextLevel", "0.6");
        // The long press adds nothing to the 91 from the clicks.
        Assert.Equal(start + 91, info.currentLevelID);
        Assert.True(button.interactable);
        // During the delay no map has been generated yet, although the id has already moved by 91.
        Assert.Equal(-1, seed);
        Program.Run("wait", "1");
        Assert.False(button.interactable);
        // seed divided by LEVEL_SEED_STEP gives back start + 91, so a map was generated for the
        // final id and not for each step.
        Assert.Equal(start + 91, seed / MapGeneratorWrapper.LEVEL_SEED_STEP);
        Assert.DoesNotContain("GameplayUI", EngineHost.LoadedScenes()); // the map reached InitializeGameplayCommand
    }
}
