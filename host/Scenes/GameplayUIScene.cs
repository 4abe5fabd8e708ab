// The GameplayUI scene, loaded over Gameplay: the GameplayUIContextView (every view below it registers with
// GameplayUIContext) with GamePlayUIControllerScript (target, timers, turn bar, coins, score, power-ups), the
// touch panel and the menu button (pause), the in-game menus, the bottom-panel buttons shown with the menu, the
// social buttons, the UIScript pause menu and LevelResultsScript's results dialog, parked above the screen.
using BI.Localization;
using UnityEngine;
using UnityEngine.UI;
using Category = LocalizationManager.TranslationCategory;

public static partial class Scenes
{
    /// <summary>
    /// Most references are set by name through EngineHost.SetField, so each string must match a
    /// field name of that component exactly.
    /// </summary>
    public static void GameplayUIScene()
    {
        var root = NewCanvas("GameplayUI");
        root.AddComponent<GameplayUIContextView>();
        var ui = root.AddComponent<GamePlayUIControllerScript>();
        root.AddComponent<MenuNativeButtonController>();

        // Behind everything: touched while the menu is open, it closes the menu.
        var touchPanel = NewStretched("TouchPanel", root);
        var touchImage = touchPanel.AddComponent<Image>();
        // The panel starts fully transparent, so it is invisible while still covering the screen
        // behind the other children.
        touchImage.color = new Color(0, 0, 0, 0);
        var pauseText = NewLocalizedText("PauseText", touchPanel, Category.Gameplay, "PAUSED_TEXT", true, 600, 120);
        // The pause text likewise starts at alpha 0, hidden.
        pauseText.color = new Color(1, 1, 1, 0);
        var touch = touchPanel.AddComponent<TouchPanelView>();
        EngineHost.SetField(touch, "image", touchImage);
        EngineHost.SetField(touch, "pauseText", pauseText);
        // TouchPanelView is handed two alphas: 0.8 under the name menuOpenedAlpha and 0.6 under
        // screenshotAlpha.
        EngineHost.SetField(touch, "menuOpenedAlpha", 0.8f);
        EngineHost.SetField(touch, "screenshotAlpha", 0.6f);

        // The level's numbers: target, time, score, coins (with the coins shop button) and the turn bar.
        var top = NewUI("TopPanel", root, ScreenWidth, 300, 0, 800);
        // The target text starts empty.
        EngineHost.SetField(ui, "numToMatchText", NewText("Target", top, "", 300, 160));
        var elapsed = NewUI("TimeElapsed", top, 250, 100, -400, 0);
        EngineHost.SetField(ui, "timeElapsedPanel", elapsed);
        // The timer starts as "00:00".
        EngineHost.SetField(ui, "timerText", NewText("Timer", elapsed, "00:00", 250, 100));
        var score = NewUI("Score", top, 250, 100, -400, -100);
        EngineHost.SetField(ui, "scorePanel", score);
        NewLocalizedText("Label", score, Category.Gameplay, "SCORE_TEXT", true, 250, 50, 0, 40);
        EngineHost.SetField(ui, "scoreText", NewText("Value", score, "0", 250, 50, 0, -20));
        var coins = NewImage("Coins", top, "coins", 250, 100, 400, 0).gameObject;
        EngineHost.SetField(ui, "coinsPanel", coins);
        // The coins value is shifted 30 to the right inside its 250-wide coins image.
        EngineHost.SetField(ui, "coinsText", NewText("Value", coins, "0", 150, 100, 30));
        GameplayCoinsButton("CoinsButton", top, "coins_button", CoinsButtonView.PowerUpOptions.Normal, 400, -100);
        var turnBar = NewImage("TurnBar", top, "turn_bar", 900, 30, 0, -140);
        // The turn bar starts with a fill of 0.
        turnBar.fillAmount = 0;
        EngineHost.SetField(ui, "timeImage", turnBar);

        // The running result of the selection, shown while the reveal-summation power-up is on.
        var summation = NewImage("Summation", root, "summation", 300, 120, 0, 600).gameObject;
        EngineHost.SetField(ui, "calculationSummationView", summation);
        EngineHost.SetField(ui, "summationText", NewText("Value", summation, "0", 300, 120));

        // The selection timer is a bare 900×30 node at y 650 with no image of its own.
        EngineHost.SetField(ui, "userSelectionTimer", NewUI("UserSelectionTimer", root, 900, 30, 0, 650));
        // The two bars filling towards the next row, at the grid's top edge.
        var spawnTimers = NewUI("SpawnTimers", root, ScreenWidth, 30);
        // These are two 500-wide bars centred at -270 and 270, so they span -520 to -20 and 20 to
        // 520, leaving a 40-wide gap in the middle. Each is named after one of the two strings and
        // starts with a fill of 0.
        foreach (var side in new[] { "leftTimerImage", "rightTimerImage" })
            NewImage(side, spawnTimers, "spawn_timer", 500, 30, side == "leftTimerImage" ? -270 : 270).fillAmount = 0;
        // The controller receives the parent node, not the two images.
        EngineHost.SetField(ui, "spawnTimers", spawnTimers);

        // The power-ups, each sprite pair: [0] affordable, [1] not.
        var powerUps = NewUI("PowerUps", root, ScreenWidth, 150, 0, 500);
        EngineHost.SetField(ui, "powerUpButtonsGroup", powerUps);
        // The three power-up buttons sit at x -300, 0 and 300 in a row at y 500. Each starts on
        // its "_0" sprite, and only its Image is passed to the controller.
        EngineHost.SetField(ui, "summationPowerUpImage", GameplayCoinsButton("ShowSummation", powerUps, "power_summation_0", CoinsButtonView.PowerUpOptions.ShowSummation, -300, 0).image);
        EngineHost.SetField(ui, "eliminatePowerUpImage", GameplayCoinsButton("Eliminate", powerUps, "power_eliminate_0", CoinsButtonView.PowerUpOptions.Eliminate, 0, 0).image);
        EngineHost.SetField(ui, "slowDownPowerUpImage", GameplayCoinsButton("SlowDown", powerUps, "power_slowdown_0", CoinsButtonView.PowerUpOptions.SlowDown, 300, 0).image);
        EngineHost.SetField(ui, "summationPowerUpSprites", Arts("power_summation", 2));
        EngineHost.SetField(ui, "eliminatePowerUpSprites", Arts("power_eliminate", 2));
        EngineHost.SetField(ui, "slowDownPowerUpSprites", Arts("power_slowdown", 2));
        // A mid-grey colour, passed under the name buttonsBackgroundWhenOff.
        EngineHost.SetField(ui, "buttonsBackgroundWhenOff", new Color(0.5f, 0.5f, 0.5f, 1));
        // A 100×100 image with no sprite, fully transparent, passed as slowDownCover.
        var cover = NewImage("SlowDownCover", root, null, 100, 100);
        cover.color = new Color(0, 0, 0, 0);
        EngineHost.SetField(ui, "slowDownCover", cover.gameObject);

        // Clears the selection; locked while the menu is open.
        var restartSelection = NewButton("RestartSelection", root, "restart_selection", ui.restartCubesSelection, 150, 150, 420, 500);
        EngineHost.SetField(restartSelection.gameObject.AddComponent<UIButtonView>(), "image", restartSelection.image);
        restartSelection.gameObject.AddComponent<UIButtonSound>();

        // This button gets no listener from NewButton. It sits at the top left, at x -420, y 860.
        var menuButton = NewButton("MenuButton", root, "menu_button", null, 150, 150, -420, 860);
        menuButton.gameObject.AddComponent<MenuButtonView>().image = menuButton.image;
        menuButton.gameObject.AddComponent<UIButtonSound>();

        // The in-game menus, hidden while the menu is open; each slides to and from its start position.
        var menuStart = NewUI("IngameMenuStart", root, 10, 10, 0, -1200);
        var menu = NewUI("IngameMenu", root, ScreenWidth, 200, 0, -800);
        // HintsButton starts on the off sprite and holds both the off and on sprites.
        var hints = NewButton("HintsButton", menu, "hints_off", null, 150, 150, -200);
        var hintsView = hints.gameObject.AddComponent<HintsButton>();
        EngineHost.SetField(hintsView, "image", hints.image);
        EngineHost.SetField(hintsView, "offSprite", Art("hints_off"));
        EngineHost.SetField(hintsView, "onSprite", Art("hints_on"));
        // RestartButton gets no listener here; its component is added on its own.
        NewButton("RestartButton", menu, "ingame_restart", null, 150, 150, 200).gameObject.AddComponent<IngameRestartButton>();
        var ingameMenu = menu.AddComponent<IngameMenu>();
        EngineHost.SetField(ingameMenu, "hintsButton", hintsView);
        EngineHost.SetField(ingameMenu, "canvasGroup", menu.AddComponent<CanvasGroup>());
        EngineHost.SetField(ingameMenu, "startingPositionTransform", menuStart.transform);

        // The top menu's start node is at y 1200, above its resting y of 620.
        var topMenuStart = NewUI("IngameTopMenuStart", root, 10, 10, 0, 1200);
        var topMenu = NewUI("IngameTopMenu", root, ScreenWidth, 150, 0, 620);
        NewButton("Restart", topMenu, "restart", null, 150, 150, -200).gameObject.AddComponent<RestartButton>();
        var nextLevel = NewButton("NextLevel", topMenu, "next_level", null, 150, 150, 200).gameObject.AddComponent<NextLevelButtonView>();
        // Two values are passed to NextLevelButtonView by field name: 0.5 as longClickTreshold and
        // 1 as mSceneChangeDelay.
        EngineHost.SetField(nextLevel, "longClickTreshold", 0.5f);
        EngineHost.SetField(nextLevel, "mSceneChangeDelay", 1f);
        var ingameTopMenu = topMenu.AddComponent<IngameTopMenu>();
        EngineHost.SetField(ingameTopMenu, "canvasGroup", topMenu.AddComponent<CanvasGroup>());
        EngineHost.SetField(ingameTopMenu, "startingPositionTransform", topMenuStart.transform);

        // Shown while the menu is open: they rise from BottomPanel/Start, hidden (scaled to 0, faded) until then.
        var bottom = NewUI("BottomPanel", root, ScreenWidth, 200, 0, -600);
        // One start node at y -400 within BottomPanel is shared by all five animated buttons.
        var bottomStart = NewUI("Start", bottom, 10, 10, 0, -400).transform;
        // The delays rise from 0 to 0.2 in steps of 0.05, from left to right. Each button's delay
        // is used for both showing and hiding.
        var sound = BottomPanelButton("Sound", bottom, "sound_both", -400, bottomStart, 0f, false);
        var soundView = sound.gameObject.AddComponent<SoundButtonView>();
        EngineHost.SetField(soundView, "image", sound.image);
        EngineHost.SetField(soundView, "offSprite", Art("sound_off"));
        EngineHost.SetField(soundView, "bothOnSprite", Art("sound_both"));
        EngineHost.SetField(soundView, "musicOnSprite", Art("sound_music"));
        EngineHost.SetField(soundView, "sfxOnSprite", Art("sound_sfx"));
        var gps = BottomPanelButton("GPS", bottom, "gps_off", -200, bottomStart, 0.05f, false);
        var gpsView = gps.gameObject.AddComponent<GPSButtonView>();
        EngineHost.SetField(gpsView, "image", gps.image);
        EngineHost.SetField(gpsView, "onSprite", Art("gps_on"));
        EngineHost.SetField(gpsView, "offSprite", Art("gps_off"));
        BottomPanelButton("Leaderboards", bottom, "leaderboards", 0, bottomStart, 0.1f, false).gameObject.AddComponent<ShowLeaderboardsButtonView>();
        var share = BottomPanelButton("Share", bottom, "share", 200, bottomStart, 0.15f, false);
        EngineHost.SetField(share.gameObject.AddComponent<ShareButton>(), "image", share.image);
        // Its own mediator decides whether it can be clicked (not once ads are removed).
        var removeAds = BottomPanelButton("RemoveAds", bottom, "remove_ads_on", 400, bottomStart, 0.2f, true);
        var removeAdsView = removeAds.gameObject.AddComponent<RemoveAdsButton>();
        EngineHost.SetField(removeAdsView, "image", removeAds.image);
        EngineHost.SetField(removeAdsView, "onSprite", Art("remove_ads_on"));
        // The off sprite goes into a field named ofSprite, as the component spells it.
        EngineHost.SetField(removeAdsView, "ofSprite", Art("remove_ads_off"));
        // Facebook sits at x -100 and Instagram at x 100, 200 above the panel. Each button's
        // sprite is its name in lower case. Both start non-interactable and scaled to 0, but have
        // no BottomPanelAnimatedButtonView.
        foreach (var name in new[] { "Facebook", "Instagram" })
        {
            var social = NewButton(name, bottom, name.ToLowerInvariant(), null, 150, 150, name == "Facebook" ? -100 : 100, 200);
            social.interactable = false;
            social.transform.localScale = Vector3.zero;
            if (name == "Facebook") social.gameObject.AddComponent<FacebookButton>();
            else social.gameObject.AddComponent<InstagramButton>();
        }

        // The gift icon sits at the bottom right, at x 420, y -860.
        var gift = NewImage("GiftIcon", root, "gift", 150, 150, 420, -860);
        EngineHost.SetField(gift.gameObject.AddComponent<GiftIconView>(), "image", gift);
        // Shown only while a screenshot is taken.
        var logo = NewImage("Logo", root, "logo", 600, 200, 0, 860);
        // The logo starts at alpha 0.
        logo.color = new Color(1, 1, 1, 0);
        logo.gameObject.AddComponent<LogoView>();

        // UI siblings later in order draw on top, so the results dialog, added last, covers
        // everything else here.
        GameplayPauseMenu(root);
        // The controller gets the stretched LevelResults object, not its inner Dialog.
        EngineHost.SetField(ui, "levelResultDialog", GameplayLevelResults(root).gameObject);
    }

    // A coins-spending button: a CoinsButtonView for that power-up (Normal: the coins shop) with the click sound.
    static Button GameplayCoinsButton(string name, GameObject parent, string sprite, CoinsButtonView.PowerUpOptions option, float x, float y)
    {
        // Every coins button is 150×150. The caller chooses only its position, sprite and
        // power-up.
        var button = NewButton(name, parent, sprite, null, 150, 150, x, y);
        button.gameObject.AddComponent<CoinsButtonView>().selectedPowerUpOption = option;
        button.gameObject.AddComponent<UIButtonSound>();
        return button;
    }

    // A bottom-panel button, hidden until the menu shows it (showDelay after the menu opens).
    static Button BottomPanelButton(string name, GameObject parent, string sprite, float x, Transform start, float delay, bool lockInteractable)
    {
        // The button starts non-interactable, transparent, ignored by raycasts and scaled to 0. It
        // can be neither seen nor hit until its view shows it.
        var button = NewButton(name, parent, sprite, null, 150, 150, x);
        button.interactable = false;
        button.image.color = new Color(1, 1, 1, 0);
        button.image.raycastTarget = false;
        button.transform.localScale = Vector3.zero;
        var view = button.gameObject.AddComponent<BottomPanelAnimatedButtonView>();
        EngineHost.SetField(view, "startingPositionTransform", start);
        EngineHost.SetField(view, "image", button.image);
        // The view gets both the Button and its Image.
        EngineHost.SetField(view, "mButton", button);
        EngineHost.SetField(view, "lockInteractable", lockInteractable);
        EngineHost.SetField(view, "showDelay", delay);
        EngineHost.SetField(view, "hideDelay", delay);
        return button;
    }

    // UIScript's pause menu: Pause opens it (IS_PAUSED), Resume and Exit close it (IS_PLAYING).
    static void GameplayPauseMenu(GameObject root)
    {
        // A full-screen node carries UIScript; the Pause button and the pause menu are both its
        // children.
        var script = NewUI("PauseMenuUI", root, ScreenWidth, ScreenHeight).AddComponent<UIScript>();
        // A click calls UIScript.GamePause.
        NewButton("Pause", script.gameObject, "pause", script.GamePause, 120, 120, 0, 860);
        var pauseMenu = NewImage("PauseMenu", script.gameObject, "pause_menu", 600, 500).gameObject;
        NewLocalizedText("Title", pauseMenu, Category.Gameplay, "PAUSED_TEXT", true, 500, 100, 0, 150);
        // Resume calls GamePlayAfterPause; Exit calls GameExit.
        NewButton("Resume", pauseMenu, "resume", script.GamePlayAfterPause, 300, 100, 0, 0);
        NewLabelledButton("Exit", pauseMenu, Category.Gameplay, "EXIT_TEXT", script.GameExit, 300, 100, 0, -150);
        // The menu starts inactive and is handed to UIScript through the field PasueMenu.
        pauseMenu.SetActive(false);
        script.PasueMenu = pauseMenu;
    }

    // The results dialog (LevelResultsScript parks it above the screen until a level ends): score, result, time,
    // best score, three stars, the action button (Next level / Try again) and Exit.
    static LevelResultsScript GameplayLevelResults(GameObject root)
    {
        // LevelResults covers the whole screen, with the 400×600 dialog inside it.
        var results = NewStretched("LevelResults", root).AddComponent<LevelResultsScript>();
        var dialog = NewImage("Dialog", results.gameObject, "results_dialog", 400, 600).gameObject;
        results.dialog = dialog;
        results.dialogText = NewLocalizedText("Title", dialog, Category.Gameplay, "SCORE_TEXT", true, 360, 60, 0, 250);
        results.scoreText = NewText("Score", dialog, "", 360, 60, 0, 190);
        results.resultText = NewText("Result", dialog, "", 360, 60, 0, 130);
        // Three stars sit at x (i-1)*100, that is -100, 0 and 100. Each starts on "star_0", with
        // the two star sprites passed alongside.
        results.starsImages = new Image[3];
        for (int i = 0; i < 3; i++)
            results.starsImages[i] = NewImage("Star" + i, dialog, "star_0", 80, 80, (i - 1) * 100, 50);
        results.starsSprites = Arts("star", 2);
        results.timeText = NewText("Time", dialog, "", 360, 50, 0, -30);
        results.bestScoreText = NewText("BestScore", dialog, "", 360, 50, 0, -90);
        results.actionBtn = NewButton("Action", dialog, "button", results.rightButtonClicked, 300, 80, 0, -170);
        // The action button's label takes its first text from LocalizationService.GetLocalization,
        // not through NewLocalizedText as the other labels do.
        results.buttonText = NewText("Text", results.actionBtn.gameObject, LocalizationService.GetLocalization("NEXT_LEVEL"), 300, 80);
        // The Exit button calls exitButtonClicked, while the action button above calls
        // rightButtonClicked.
        results.exitBtn = NewLabelledButton("Exit", dialog, Category.Gameplay, "EXIT_TEXT", results.exitButtonClicked, 300, 60, 0, -260);
        return results;
    }
}
