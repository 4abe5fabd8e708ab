/*
 * Runs the game and single components inside the engine host. It either boots the full MainContext
 * scene through StartGame or registers a one-off Test scene whose builder creates only the objects
 * under check. The constructor resets the host and points PERSISTENT_DATA_PATH at a temp directory
 * owned by the instance, so saves never pass between tests, while restarts inside one test reuse
 * that directory. Frames steps the host one frame at a time, and Wait converts seconds into frames
 * at 60 per second. Console output is captured to check analytics, error and quit lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using BI.Windows;
using Gameplay.View.Animations;
using UnityEngine;
using UnityEngine.UI;
using UTNotifications;
using Xunit;
using Object = UnityEngine.Object;

// Saves, localization, windows, the notifications sample helpers and small behaviours, built as their scenes hold them.
[Collection("Engine")]
public class MiscTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own save folder.
    /// </summary>
    readonly string data = Directory.CreateTempSubdirectory("misc-").FullName;

    public MiscTests()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
    }

    /// <summary>
    /// Swaps Console.Out for a buffer while action runs and restores the previous writer in
    /// finally, even if action throws. It returns everything that was written.
    /// </summary>
    static string Output(Action action)
    {
        var (output, console) = (new StringWriter(), Console.Out);
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Splits the command on single spaces before passing it to Program.Run, so an argument can't
    /// contain a space. Returns what the command printed.
    /// </summary>
    static string Run(string command) => Output(() => Program.Run(command.Split(' ')));
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static void Frames(int count = 1) { for (int i = 0; i < count; i++) EngineHost.Frame(); }
    /// <summary>
    /// Counts 60 frames per second and rounds up: 1 s becomes 60 frames and 0.75 s becomes 45.
    /// </summary>
    static void Wait(float seconds) => Frames(Mathf.CeilToInt(seconds * 60));
    /// <summary>
    /// Registers build under the name Test and boots that scene, so build runs while the scene
    /// loads and anything it assigns can be read afterwards.
    /// </summary>
    static void Scene(Action build) { EngineHost.RegisterScene("Test", build); EngineHost.Boot("Test"); }

    /// <summary>
    /// The object initializer parents the new GameObject's transform under parent before T is
    /// added.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
        => new GameObject(name) { transform = { parent = parent.transform } }.AddComponent<T>();

    // A (re)start of the game's MainContext scene as the host builds it, run until its first screen is up.
    static PlayerSave StartGame(Action<PlayerSave> beforeInitialize = null)
    {
        // Registers the game's scenes with the freshly reset host before MainContext boots.
        EngineHost.Reset();
        Scenes.RegisterAll();
        EngineHost.Boot("MainContext");
        var save = Find<PlayerSave>();
        // The hook runs after boot but before any frame, so listeners attached here see everything
        // the first load does.
        beforeInitialize?.Invoke(save);
        // Steps frames until a second scene is loaded, giving up after 600 frames (10 s at 60 fps)
        // so a stalled start ends the loop.
        for (int i = 0; i < 600 && EngineHost.LoadedScenes().Count() < 2; i++) EngineHost.Frame();
        return save;
    }

    [Fact]
    public void PlayerSaveKeepsProgressAndFlagsAcrossARestart()
    {
        IPlayerSave save = StartGame();
        (save.coins, save.score, save.isGdprDisplayed, save.musicEnabled, save.noAds) = (60, 3400, true, false, true);
        // Tree level (0,0) gets 3 stars, and unlocking IQ level 1 must emit the analytics
        // user-property line checked here.
        save.SetLevelTreeStars(0, 0, 3);
        Assert.Contains("[analytics] userProperty maxIqLevel=20", Output(() => save.SetIsIqLevelLocked(1, false)));

        // A second StartGame reuses the same data directory, so everything written above is loaded
        // again, and this start is expected to reach OnBoarding.
        save = StartGame();
        Assert.Contains("OnBoarding", EngineHost.LoadedScenes());
        // Only the tree level that was set keeps its stars; its neighbours (0,1) and (1,0) stay at
        // 0.
        Assert.Equal((60, 3400, 3, 0, 0), (save.coins, save.score, save.GetLevelTreeStars(0, 0), save.GetLevelTreeStars(0, 1), save.GetLevelTreeStars(1, 0)));
        Assert.True(!save.GetIsIqLevelLocked(1) && save.isGdprDisplayed && !save.musicEnabled && save.noAds);
    }

    [Fact]
    public void CloudSaveWithMorePassedLevelsWinsAtTheNextStart()
    {
        // The first start writes a local save with 10 coins before the cloud copy is stored.
        StartGame().coins = 10;
        // The cloud copy has two passed levels against none locally, so it should win at the next
        // start.
        var cloud = new CloudSaveData { coins = 200, score = 900 };
        cloud.levelsData.SetLevelTreeStars(0, 0, 3);
        cloud.levelsData.SetLevelTreeStars(0, 1, 2);
        new BI.Save.CloudSaveService().Save(cloud);

        int changes = 0;
        // The listener is attached before the first frame, so the change signal raised when the
        // cloud save is adopted gets counted.
        IPlayerSave save = StartGame(s => s.onPlayerSaveChangeSignal.AddListener(() => changes++));
        Assert.Equal((200, 900, 2, 3), (save.coins, save.score, save.GetLevelTreeStars(0, 1), save.GetPassedLevelsCount(0)));
        Assert.True(changes > 0);
        // The winning data must also be written back to localSave.json in the data directory.
        Assert.Contains("\"coins\":200", File.ReadAllText(Path.Combine(data, "localSave.json")));
        save.SetLevelTreeStars(9, 9, 3); // the last level of the last IQ: nothing after it to unlock
        Assert.Equal(3, save.GetLevelTreeStars(9, 9));
    }

    [Fact]
    public void SaveSystemEncryptsWithDecoysAndReloads()
    {
        Scene(() => new GameObject("SaveSystem").AddComponent<SaveSystem>());
        // Writes three entries through the instance and static setters, and the raw file is then
        // read as a flat string map.
        SaveSystem.instance.SetInt("coins", 42);
        SaveSystem.SetString("name", "Ann");
        SaveSystem.SetFloat("speed", 1.5f);
        var stored = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"))).Values;
        Assert.Equal(6, stored.Distinct().Count()); // the entry and its 5 decoys, shuffles of one length
        Assert.DoesNotContain(stored, v => v.Contains("coins") || v.Contains("Ann") || v.Length != stored.First().Length);

        // Resetting and rebuilding the scene forces a fresh load from disk, so the values must
        // survive the encrypted round trip.
        EngineHost.Reset();
        Scene(() => new GameObject("SaveSystem").AddComponent<SaveSystem>());
        Assert.Equal((42, "Ann", 1.5f), (SaveSystem.GetInt("coins"), SaveSystem.GetString("name"), SaveSystem.GetFloat("speed")));
        // Missing keys return 0 and an empty string, and the missing int logs an error that names
        // its key.
        Assert.Contains("[error] key 'lives' not found", Output(() => Assert.Equal((0, ""), (SaveSystem.GetInt("lives"), SaveSystem.GetString("nick")))));
    }

    /// <summary>
    /// Builds a Text child whose DynamicText looks up id in the GDPR category. Font size 20 and
    /// underlineEnd 6 produce the underline geometry checked later.
    /// </summary>
    static Text Label(GameObject canvas, string id, DynamicText.TextCaseType caseType, bool underline = false)
    {
        var text = Child<Text>(canvas, id);
        text.fontSize = 20;
        var dynamic = text.gameObject.AddComponent<DynamicText>();
        dynamic.category = LocalizationManager.TranslationCategory.GDPR;
        (dynamic.textIdDefault, dynamic.caseType, dynamic.underline, dynamic.underlineEnd) = (id, caseType, underline, 6);
        return text;
    }

    [Fact]
    public void DynamicTextLocalizesCasesAndUnderlines()
    {
        // The full game is started first, and the labels then live in a separate Test scene.
        StartGame();
        Text title = null, no = null, policy = null;
        Scene(() =>
        {
            var canvas = new GameObject("Canvas", typeof(Canvas));
            title = Label(canvas, "GDPR_TITLE", DynamicText.TextCaseType.Uppercase);
            no = Label(canvas, "GDPR_NO", DynamicText.TextCaseType.Lowercase);
            policy = Label(canvas, "GDPR_PRIVACY_POLICY", DynamicText.TextCaseType.Unchange, true);
        });
        // Two frames let the labels localize and lay out before they are read.
        Frames(2);
        // The title is uppercased, NO is lowercased, and the policy keeps its translated case.
        Assert.Equal(("YOUR PRIVACY", "no", "Privacy policy"), (title.text, no.text, policy.text));
        var line = policy.transform.Find("Underline").GetComponent<RectTransform>();
        Assert.Equal((new Vector2(30, -20), 60f), (line.anchoredPosition, line.rect.width)); // chars 0-6, 10 px each
    }

    [Fact]
    public void TablesWithWindowsLineEndingsGiveTheirValues()
    {
        // Rows end in CRLF, so a trailing carriage return must not end up in the looked-up values.
        Scene(() => new GameObject("Localization").AddComponent<LocalizationManager>().localizationFiles = new List<LocalizationManager.LocalizationDirectory> {
            new LocalizationManager.LocalizationDirectory("UI", new List<LocalizationManager.LocalizationFile> {
                new LocalizationManager.LocalizationFile("en", new TextAsset("OK,Fine\r\nNO,Not now\r\n")) }) });
        // The lookups go through new LocalizationManager instances, not the scene component, and
        // must still find the table.
        Assert.Equal(("Fine", "Not now"), (new LocalizationManager().Localize("", "UI", "OK"), new LocalizationManager().Localize("", "UI", "NO")));
    }

    [Fact]
    public void LoaderAndErrorWindowsShowTurnFadeAndHide()
    {
        StartGame();
        var factory = Find<WindowFactory>();
        // The 1 s loader closes itself. The 5 s one is still up when checked and must close on
        // focus loss.
        LoaderWindow timed = factory.CreateLoader(1f), focus = factory.CreateLoader(5f);
        Wait(0.15f);
        Assert.InRange(timed.GetComponentInChildren<LoaderAnimator>().transform.localEulerAngles.z, 181f, 300f);
        Wait(1f);
        Assert.Equal((false, true), (timed.gameObject.activeSelf, focus.gameObject.activeSelf));
        EngineHost.SendApplicationFocus(false);
        Assert.False(focus.gameObject.activeSelf);
        // Two loaders shown with -1 are closed together by HideAll; FindObjectsOfType skips
        // inactive objects, so none may be found afterwards.
        factory.CreateLoader(5f).Show(-1);
        factory.CreateLoader(5f).Show(-1);
        WindowManager.HideAll<LoaderWindow>();
        Assert.Empty(Object.FindObjectsOfType<LoaderWindow>());

        Window error = factory.CreateErrorWindow();
        var group = error.GetComponent<CanvasGroup>();
        // Show starts the error window transparent at 0.8 scale, and 0.3 s later it must be fully
        // opaque at scale 1.
        error.Show();
        Assert.Equal((0f, 0.8f), (group.alpha, error.transform.localScale.x));
        Wait(0.3f);
        Assert.Equal((1f, 1f), (group.alpha, error.transform.localScale.x));
        Assert.StartsWith("Something went wrong.", error.transform.Find("Panel/Message").GetComponent<Text>().text);
        // Hide reverses this: after 0.1 s the window is still active but fading and shrinking, and
        // 0.15 s later it is deactivated.
        error.Hide();
        Wait(0.1f);
        Assert.True(error.gameObject.activeSelf && group.alpha < 1 && error.transform.localScale.x < 1);
        Wait(0.15f);
        Assert.False(error.gameObject.activeSelf);
    }

    [Fact]
    public void RememberedFieldAndToggleComeBackAfterARestart()
    {
        (InputField field, Toggle toggle) = (null, null);
        Action build = () =>
        {
            var panel = new GameObject("Settings");
            (field = Child<InputField>(panel, "Title")).text = "default";
            field.gameObject.AddComponent<RememberValueInputField>();
            toggle = Child<RememberValueToggle>(panel, "Sound").GetComponent<Toggle>();
        };
        // The first pass sees the defaults and then stores Hello and on. The second pass, after a
        // reset and rebuild, must read those values back.
        foreach (var (text, isOn) in new[] { ("default", false), ("Hello", true) })
        {
            EngineHost.Reset();
            Scene(build);
            Assert.Equal((text, isOn), (field.text, toggle.isOn));
            (field.text, toggle.isOn) = ("Hello", true);
            // Ends editing on the field before the next reset.
            field.DeactivateInputField();
        }
    }

    /// <summary>
    /// Adds a ValidatedInputField with a regex and an Incorrect image child, which is expected to
    /// show while the text fails the pattern.
    /// </summary>
    static ValidatedInputField Field(GameObject parent, string name, string pattern)
    {
        var field = Child<ValidatedInputField>(parent, name);
        field.RequiredPattern = pattern;
        Child<Image>(field.gameObject, "Incorrect");
        return field;
    }

    [Fact]
    public void ValidatedFieldsAndTheirDependentButton()
    {
        (ValidatedInputField id, ValidatedInputField title, Button send) = (null, null, null);
        Scene(() =>
        {
            var panel = new GameObject("Panel");
            // Id accepts digits only. Title accepts any text with at least one character other
            // than a newline.
            id = Field(panel, "Id", "^[0-9]+$");
            title = Field(panel, "Title", ".");
            send = Child<ValidatedInputDependent>(panel, "Send").GetComponent<Button>();
            send.GetComponent<ValidatedInputDependent>().ValidatedInputFields = new[] { id, title };
        });
        Frames();
        GameObject incorrect = id.transform.Find("Incorrect").gameObject;
        // The empty id fails, so its marker shows, and Send stays disabled until both fields pass.
        Assert.Equal((true, false), (incorrect.activeSelf, send.interactable));
        id.text = "42";
        Frames();
        Assert.Equal((false, false), (incorrect.activeSelf, send.interactable));
        title.text = "Hi";
        Frames();
        Assert.True(send.interactable);
    }

    [Fact]
    public void MoreButtonPopupWaitForInitializedAndButtonHelper()
    {
        // Item and Popup are prefabs. The popup is expected to create one item per menu entry,
        // labelled through the item's Text child.
        var item = EngineHost.CreatePrefab("Item");
        Child<Text>(item, "Label");
        var popup = EngineHost.CreatePrefab("Popup");
        popup.AddComponent<Popup>().ItemPrefab = item.AddComponent<Button>().gameObject;
        // Marks the notifications manager as uninitialized, so WaitForInitialized keeps its panel
        // hidden until Initialize is called.
        EngineHost.SetField(UTNotifications.Manager.Instance, "Initialized", false);
        (MoreButton more, GameObject panel, Button button) = (null, null, null);
        Scene(() =>
        {
            more = Child<MoreButton>(new GameObject("Canvas", typeof(Canvas)), "More");
            more.PopupPrefab = popup;
            panel = new GameObject("Panel", typeof(WaitForInitialized));
            button = Child<Text>(new GameObject("Button", typeof(ButtonHelper)), "Label").GetComponentInParent<Button>();
        });
        int cleared = 0;
        // Clear counts its clicks; Cancel has no action.
        more.MenuItems = new[] { new MoreButton.PopupMenuItem("Clear", () => cleared++), new MoreButton.PopupMenuItem("Cancel", null) };
        Frames();
        // Clicking More opens a popup under Canvas with one item per entry, clicking an item runs
        // its action, and clicking More again closes the popup.
        Run("click Canvas/More");
        Assert.Equal(new[] { "Clear", "Cancel" }, EngineHost.Find("Canvas/Popup(Clone)").GetComponentsInChildren<Text>().Select(t => t.text));
        Run("click Canvas/Popup(Clone)/Item(Clone)");
        Assert.Equal(1, cleared);
        Run("click Canvas/More");
        Frames();
        Assert.Null(EngineHost.Find("Canvas/Popup(Clone)"));

        Assert.False(panel.activeSelf);
        UTNotifications.Manager.Instance.Initialize();
        Assert.True(panel.activeSelf);

        // ButtonHelper must recolour the label to DisabledColor while the button isn't
        // interactable, and back to white once it is.
        button.interactable = false;
        Frames();
        Assert.Equal(button.GetComponent<ButtonHelper>().DisabledColor, button.GetComponentInChildren<Text>().color);
        button.interactable = true;
        Frames();
        Assert.Equal(Color.white, button.GetComponentInChildren<Text>().color);
    }

    [Fact]
    public void CursorFitCameraColliderAndMenuGraphic()
    {
        (RectTransform box, RectTransform content, Image image, EmptyGraphic empty) = (null, null, null, null);
        Scene(() =>
        {
            new GameObject("Cursor", typeof(HideShowCursor));
            new GameObject("Bounds", typeof(CameraColliderConfigurator));
            box = new GameObject("Box").AddComponent<RectTransform>();
            (content = Child<RectTransform>(box.gameObject, "Content")).sizeDelta = new Vector2(200, 50);
            var fit = box.gameObject.AddComponent<FitToRectTransform>();
            // FitToRectTransform fields are set by name: content size plus padding (20,10), but at
            // least 100 on each side.
            foreach (var (field, value) in new (string, object)[] { ("child", content), ("horizontal", true), ("vertical", true),
                ("padding", new Vector2(20, 10)), ("minSize", new Vector2(100, 100)) }) EngineHost.SetField(fit, field, value);
            var menu = new GameObject("Menu").AddComponent<MenuButtonEmptyGraphic>();
            EngineHost.SetField(menu, "image", image = Child<Image>(menu.gameObject, "Icon"));
            EngineHost.SetField(menu, "emptyGraphic", empty = Child<EmptyGraphic>(menu.gameObject, "Hit"));
        });
        // The cursor stays hidden after the first and second presses and becomes visible on the
        // third, 18 frames later.
        foreach (var (wait, visible) in new[] { (0, false), (0, false), (18, true) }) // the second press within 0.3 s
        {
            Frames(wait);
            EngineHost.PressKey(KeyCode.Space);
            Frames();
            Assert.Equal(visible, Cursor.visible);
        }
        // Content 200x50 plus padding 20x10 gives 220x60, and the height is raised to the 100
        // minimum, giving 220x100.
        Assert.Equal(new Vector2(220, 100), box.sizeDelta);
        content.sizeDelta = new Vector2(300, 120);
        image.raycastTarget = false;
        Frames();
        // Content 300x120 plus padding gives 320x130, which is above both minimums.
        Assert.Equal(new Vector2(320, 130), box.sizeDelta);
        // The empty graphic must follow the image's raycastTarget.
        Assert.False(empty.raycastTarget);
        Assert.Equal(new Vector2(5.625f, 10f), Find<BoxCollider2D>().size);
    }

    /// <summary>
    /// Builds a GamePiece with a TextMesh label child and AdjustSortingLayer, and returns the label
    /// so its text can be checked.
    /// </summary>
    static TextMesh Piece(string op, int value)
    {
        var piece = new GameObject("Piece").AddComponent<GamePiece>();
        (piece.pieceOperator, piece.pieceValue) = (op, value);
        Child<MeshRenderer>(piece.gameObject, "label").gameObject.AddComponent<TextMesh>();
        piece.gameObject.AddComponent<AdjustSortingLayer>();
        return piece.GetComponentInChildren<TextMesh>();
    }

    [Fact]
    public void PieceLabelsAndMatchingAnimation()
    {
        // Clearing the static instance means the controller built in the scene is the one
        // SetGameState reaches.
        GamePlayControllerScript.instance = null;
        TextMesh[] labels = null;
        Scene(() =>
        {
            new GameObject("GamePlayController").AddComponent<GamePlayControllerScript>();
            labels = new[] { Piece("+", 5), Piece("-", 0), Piece("*", 3) };
        });
        // While playing, +5, -0 and *3 read 5, 0 and *3. While paused each reads *. Playing again
        // restores them.
        foreach (var (state, shown) in new[] { ("IS_PLAYING", "5 0 *3"), ("IS_PAUSED", "* * *"), ("IS_PLAYING", "5 0 *3") })
        {
            GamePlayControllerScript.instance.SetGameState(state);
            Frames();
            Assert.Equal(shown, string.Join(" ", labels.Select(l => l.text)));
        }
        // AdjustSortingLayer is expected to put the label at sorting order 1.
        Assert.Equal(1, labels[0].GetComponent<MeshRenderer>().sortingOrder);

        var prefab = EngineHost.CreatePrefab("MatchingAnimation");
        var animation = prefab.AddComponent<MatchingAnimation>();
        animation.starsParticleSystem = Child<ParticleSystem>(prefab, "Stars");
        animation.ringsParticleSystem = Child<ParticleSystem>(prefab, "Rings");
        // With a 0.5 s stars duration, the copy must still exist at 0.75 s and be destroyed by
        // 1.25 s.
        animation.starsParticleSystem.duration = 0.5f;
        GameObject copy = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Wait(0.75f);
        // A UnityEngine.Object converts to false once it has been destroyed.
        Assert.True(copy);
        Wait(0.5f);
        Assert.False(copy);
    }

    [Fact]
    public void PauseMenuExitQuits()
    {
        GamePlayControllerScript.instance = null;
        UIScript ui = null;
        Scene(() =>
        {
            new GameObject("GamePlayController").AddComponent<GamePlayControllerScript>();
            (ui = new GameObject("UI").AddComponent<UIScript>()).PasueMenu = new GameObject("PauseMenu");
        });
        // GameExit must print the host's quit marker.
        Assert.Contains("[quit]", Output(ui.GameExit));
    }

    [Fact]
    public void QueryValues()
    {
        // The value stops at the next question mark, so b reads two.
        Assert.Equal("two", URLUtils.GetQueryValue("https://example.com/?a=1&b=two?x", "b"));
        // A missing key logs an error tagged BI.URLUtils and returns a single space.
        Assert.Contains("[error] [BI.URLUtils]", Output(() => Assert.Equal(" ", URLUtils.GetQueryValue("https://example.com/?a=1", "b"))));
    }
}
