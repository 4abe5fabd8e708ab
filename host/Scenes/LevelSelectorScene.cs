// The LevelSelector scene: the IQ packages (PopulateLevels fills LevelSelection/Viewport/Content from its
// two button prefabs), the ten levels of the chosen package (PopulateTreeLevelsButtons fills
// Levels/Content/Buttons from its two level prefabs), the locked dialog with its unlock and cancel buttons and
// the coins view. LevelSelectionViewManager, on the canvas, receives the buttons' messages.
using System.Linq;
using LevelSelection;
using UnityEngine;
using UnityEngine.UI;
using Category = LocalizationManager.TranslationCategory;

public static partial class Scenes
{
    public static void LevelSelectorScene()
    {
        var canvas = NewCanvas("Canvas");
        canvas.AddComponent<LevelSelectionContextView>();
        NewBackground("Background", canvas, "level_selector_background");

        // The levels of the chosen package, behind the packages until the packages slide away.
        var levels = NewStretched("Levels", canvas).AddComponent<PopulateTreeLevelsButtons>();
        levels.background = NewBackground("Background", levels.gameObject, "level_background_0");
        levels.levelText = NewText("Title", levels.gameObject, "", 600, 120, 0, 800);
        var content = NewStretched("Content", levels.gameObject);
        levels.treeLevelButtonsArea = NewUI("Buttons", content, ScreenWidth, 1400, 0, 50);
        levels.backButton = NewButton("Back", content, "back", () => canvas.SendMessage("animateChildToParent"), 200, 200).gameObject;
        levels.lockedLevelPrefab = LockedLevelPrefab();
        levels.unlockedLevelPrefab = UnlockedLevelPrefab();

        // The IQ packages.
        var packages = NewStretched("LevelSelection", canvas);
        NewLocalizedText("Title", packages, Category.UI, "LEVEL_SELECTOR_TITLE", true, 800, 120, 0, 800);
        var viewport = NewUI("Viewport", packages, ScreenWidth, 1500, 0, -100);
        var populate = NewStretched("Content", viewport).AddComponent<PopulateLevels>();
        populate.LockecLevelSelectionButtonPrefab = PackageButtonPrefab("LockedPackage");
        populate.UnLockecLevelSelectionButtonPrefab = PackageButtonPrefab("UnlockedPackage");
        populate.parentGameObject = packages;

        // The locked dialog, above the screen until a locked package or level is chosen, over a darkening view.
        var hideView = NewStretched("AlphaBackground", canvas).AddComponent<Image>();
        hideView.color = new Color(0, 0, 0, 0);
        var dialogScript = NewStretched("LockedDialog", canvas).AddComponent<LockedLevelClickedDialogScript>();
        var dialog = NewImage("Dialog", dialogScript.gameObject, "locked_dialog", 400, 400).gameObject;
        dialogScript.dialog = dialog;
        dialogScript.dialogText = NewText("Message", dialog, "", 360, 160, 0, 80);
        dialogScript.unlockButton = NewButton("Unlock", dialog, "unlock_button", dialogScript.coinsButtonClicked, 300, 80, 0, -60);
        dialogScript.buttonText = NewText("Text", dialogScript.unlockButton.gameObject, "", 300, 80);
        NewLabelledButton("Cancel", dialog, Category.UI, "CANCEL_TEXT", dialogScript.cancelButtonClicked, 300, 60, 0, -150);
        dialogScript.populateIqLevelsGameObject = populate;
        EngineHost.SetField(dialogScript, "dialogHideView", hideView.gameObject);

        // The player's coins, slid in from the right with the dialog.
        dialogScript.CoinsView = NewImage("CoinsView", canvas, "coins", 300, 100, 850, 860).gameObject;
        dialogScript.coinsText = NewText("Coins", dialogScript.CoinsView, "", 200, 100, 40);

        // Added last, so that the levels' PopulateTreeLevelsButtons has started before it reopens a chosen package.
        var manager = canvas.AddComponent<LevelSelectionViewManager>();
        manager.levelSelectionScrollView = packages;
        manager.treeLevelSelectionGameObject = levels.gameObject;
        manager.lockedLevelClickedDialogGameObject = dialogScript.gameObject;
        manager.alphaBackground = hideView.gameObject;
    }

    // An IQ package button: LevelSelectionButton sets its lock, background, texts and click.
    static GameObject PackageButtonPrefab(string name)
    {
        var prefab = NewUIPrefab(name, ScreenWidth, 160);
        prefab.AddComponent<Image>().sprite = Art("package_button");
        prefab.AddComponent<Button>();
        var button = prefab.AddComponent<LevelSelectionButton>();
        button.buttonBackgroundImage = NewImage("Background", prefab, null, 900, 150);
        button.lockImage = NewImage("Lock", prefab, null, 100, 100, 380);
        button.levelText = NewText("LevelText", prefab, "", 400, 100, -200);
        button.unlockedLevelText = NewText("UnlockedLevelText", prefab, "", 400, 100, -200);
        button.passedLevelsText = NewText("PassedLevels", prefab, "", 200, 100, 200);
        button.lockSprites = new[] { Art("lock_closed"), Art("lock_open") }.ToList();
        button.lockedPressedSprite = Art("package_pressed");
        button.buttonBackgroundSprites = Arts("package_locked", LevelManager.maxIqLevelIndex + 1).ToList();
        button.unlockedIqLevelSprite = Art("package_unlocked");
        return prefab;
    }

    static GameObject LockedLevelPrefab()
    {
        var prefab = NewUIPrefab("LockedLevel", 200, 200);
        var locked = prefab.AddComponent<LockedLevelPrefab>();
        locked.image = prefab.AddComponent<Image>();
        locked.backgroundSprites = new[] { Art("level_locked_top"), Art("level_locked") }.ToList();
        prefab.AddComponent<Button>().onClick.AddListener(locked.onClicked);
        return prefab;
    }

    static GameObject UnlockedLevelPrefab()
    {
        var prefab = NewUIPrefab("UnlockedLevel", 200, 200);
        prefab.AddComponent<Image>().sprite = Art("level_unlocked");
        var unlocked = prefab.AddComponent<UnlockedLevelPrefab>();
        prefab.AddComponent<Button>().onClick.AddListener(unlocked.OnClick);
        unlocked.levelNumberText = NewText("Number", prefab, "", 150, 100, 0, 20);
        unlocked.starOneImage = NewImage("StarOne", prefab, "star", 50, 50, -60, -60);
        unlocked.starTwoImage = NewImage("StarTwo", prefab, "star", 50, 50, 0, -60);
        unlocked.starThreeImage = NewImage("StarThree", prefab, "star", 50, 50, 60, -60);
        return prefab;
    }
}
