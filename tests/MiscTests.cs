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

// The saves, localization, windows, the notifications sample helpers and the small behaviours, each built as
// its scene holds it (the host's MainContext scene where the game has it there), with a player folder per test.
[Collection("Engine")]
public class MiscTests
{
    readonly string data = Directory.CreateTempSubdirectory("misc-").FullName;

    public MiscTests()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
    }

    static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static void Frames(float seconds) { for (int i = 0; i < Mathf.CeilToInt(seconds * 60); i++) EngineHost.Frame(); }

    static void Scene(Action build) { EngineHost.RegisterScene("Test", build); EngineHost.Boot("Test"); }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    // A (re)start of the game's MainContext scene as the host builds it, run until its first screen is up.
    static PlayerSave StartGame(Action<PlayerSave> beforeInitialize = null)
    {
        EngineHost.Reset();
        Scenes.RegisterAll();
        EngineHost.Boot("MainContext");
        var save = UnityEngine.Object.FindObjectOfType<PlayerSave>();
        beforeInitialize?.Invoke(save);
        for (int i = 0; i < 600 && EngineHost.LoadedScenes().Count() < 2; i++) EngineHost.Frame();
        return save;
    }

    [Fact]
    public void PlayerSaveKeepsProgressAndFlagsAcrossARestartAndReportsTheUnlockedIq()
    {
        File.WriteAllText(Path.Combine(data, "localSave.json"), "{\"isGdprDisplayed\":true,\"isOnBoardingDisplayed\":true,\"coins\":560}");
        Output(() => Program.Start(new string[0]));
        Program.Run("click Canvas/LevelSelection/Viewport/Content/LockedPackage(Clone)".Split(' '));
        Program.Run("wait 2".Split(' '));
        Assert.Contains("[analytics] userProperty maxIqLevel=20", Output(() => Program.Run("click Canvas/LockedDialog/Dialog/Unlock".Split(' '))));
        IPlayerSave save = UnityEngine.Object.FindObjectOfType<PlayerSave>();
        save.score = 3400;
        save.SetLevelTreeStars(0, 0, 3);
        save.musicEnabled = false;
        save.noAds = true;

        EngineHost.Reset();
        Output(() => Program.Start(new string[0]));
        save = UnityEngine.Object.FindObjectOfType<PlayerSave>();
        Assert.Contains("LevelSelector", EngineHost.LoadedScenes());
        Assert.Equal((60, 3400, 3, 0), (save.coins, save.score, save.GetLevelTreeStars(0, 0), save.GetLevelTreeStars(0, 1)));
        Assert.False(save.GetIsIqLevelLocked(1));
        Assert.True(save.isGdprDisplayed && save.isOnboardingDisplayed && !save.musicEnabled && save.noAds && save.sfxEnabled);
    }

    [Fact]
    public void ACloudSaveWithMorePassedLevelsReplacesTheLocalProgressAtTheNextStart()
    {
        StartGame().coins = 10;
        var cloud = new CloudSaveData { coins = 200, score = 900 };
        cloud.levelsData.SetLevelTreeStars(0, 0, 3);
        cloud.levelsData.SetLevelTreeStars(0, 1, 2);
        new BI.Save.CloudSaveService().Save(cloud);

        int changes = 0;
        IPlayerSave save = StartGame(s => s.onPlayerSaveChangeSignal.AddListener(() => changes++));
        Assert.Equal((200, 900, 2, 3), (save.coins, save.score, save.GetLevelTreeStars(0, 1), save.GetPassedLevelsCount(0)));
        Assert.True(changes > 0);
        Assert.Contains("\"coins\":200", File.ReadAllText(Path.Combine(data, "localSave.json")));
    }

    [Fact]
    public void SaveSystemKeepsEncryptedValuesWithDecoysAndReportsMissingKeys()
    {
        Scene(() => new GameObject("SaveSystem").AddComponent<SaveSystem>());
        SaveSystem.instance.SetInt("coins", 42);
        SaveSystem.SetString("name", "Ann");
        SaveSystem.SetFloat("speed", 1.5f);
        var stored = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
        Assert.Equal(6, stored.Count);
        Assert.Equal(6, stored.Values.Distinct().Count());
        Assert.DoesNotContain(stored.Values, v => v.Contains("coins") || v.Contains("Ann") || v.Length != stored.Values.First().Length);

        EngineHost.Reset();
        Scene(() => new GameObject("SaveSystem").AddComponent<SaveSystem>());
        Assert.Equal((42, "Ann", 1.5f), (SaveSystem.GetInt("coins"), SaveSystem.GetString("name"), SaveSystem.GetFloat("speed")));
        string log = Output(() => Assert.Equal((0, ""), (SaveSystem.GetInt("lives"), SaveSystem.GetString("nick"))));
        Assert.Contains("[error] key 'lives' not found", log);
        Assert.Contains("[error] key 'nick' not found", log);
    }

    static Text Label(GameObject canvas, string id, DynamicText.TextCaseType caseType, bool underline = false)
    {
        var text = Child<Text>(canvas, id);
        text.text = "?";
        text.fontSize = 20;
        var dynamic = text.gameObject.AddComponent<DynamicText>();
        dynamic.category = LocalizationManager.TranslationCategory.GDPR;
        dynamic.textIdDefault = id;
        dynamic.caseType = caseType;
        dynamic.underline = underline;
        dynamic.underlineEnd = 6;
        return text;
    }

    [Fact]
    public void DynamicTextShowsTheTableWordsInItsCaseAndKeepsItsUnderlineUnderTheChosenCharacters()
    {
        StartGame();
        Text title = null, no = null, policy = null;
        Scene(() =>
        {
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            title = Label(canvas, "GDPR_TITLE", DynamicText.TextCaseType.Uppercase);
            no = Label(canvas, "GDPR_NO", DynamicText.TextCaseType.Lowercase);
            policy = Label(canvas, "GDPR_PRIVACY_POLICY", DynamicText.TextCaseType.Unchange, true);
        });
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal(("YOUR PRIVACY", "no", "Privacy policy"), (title.text, no.text, policy.text));
        var line = policy.transform.Find("Underline").GetComponent<RectTransform>();
        Assert.Equal((new Vector2(30, -20), 60f), (line.anchoredPosition, line.rect.width));
        policy.GetComponent<DynamicText>().underlineEnd = 1000;
        EngineHost.Frame();
        Assert.Equal((new Vector2(65, -20), 130f), (line.anchoredPosition, line.rect.width));
    }

    [Fact]
    public void LoaderHidesAfterItsTimeOnFocusLossOrByHideAllAndTurnsMeanwhile()
    {
        StartGame();
        var factory = UnityEngine.Object.FindObjectOfType<WindowFactory>();
        LoaderWindow timed = factory.CreateLoader(1f), focus = factory.CreateLoader(5f);
        timed.Show(-1);
        focus.Show(-1);
        Transform spinner = timed.GetComponentInChildren<LoaderAnimator>().transform;
        Frames(0.15f);
        Assert.InRange(spinner.localEulerAngles.z, 181f, 300f);
        Frames(1f);
        Assert.False(timed.gameObject.activeSelf);
        Assert.True(focus.gameObject.activeSelf);
        EngineHost.SendApplicationFocus(false);
        Assert.False(focus.gameObject.activeSelf);

        LoaderWindow[] loaders = { factory.CreateLoader(5f), factory.CreateLoader(5f) };
        WindowManager.HideAll<LoaderWindow>();
        Assert.All(loaders, loader => Assert.False(loader.gameObject.activeSelf));
    }

    [Fact]
    public void ErrorWindowShowsItsTextAndFadesAndScalesInAndOut()
    {
        StartGame();
        Window error = UnityEngine.Object.FindObjectOfType<WindowFactory>().CreateErrorWindow();
        error.Show();
        var group = error.GetComponent<CanvasGroup>();
        Assert.Equal((0f, 0.8f), (group.alpha, error.transform.localScale.x));
        Frames(0.3f);
        Assert.Equal((1f, 1f), (group.alpha, error.transform.localScale.x));
        Assert.Equal("Something went wrong. Please try again later.", error.transform.Find("Panel/Message").GetComponent<Text>().text);
        error.Hide();
        Frames(0.1f);
        Assert.True(error.gameObject.activeSelf && group.alpha < 1 && error.transform.localScale.x < 1);
        Frames(0.15f);
        Assert.False(error.gameObject.activeSelf);
    }

    [Fact]
    public void RememberedFieldAndToggleComeBackAfterARestart()
    {
        InputField field = null;
        Toggle toggle = null;
        Action build = () =>
        {
            var panel = new GameObject("Settings");
            field = Child<InputField>(panel, "Title");
            field.text = "default";
            field.gameObject.AddComponent<RememberValueInputField>();
            toggle = Child<RememberValueToggle>(panel, "Sound").GetComponent<Toggle>();
        };
        Scene(build);
        Assert.Equal(("default", false), (field.text, toggle.isOn));
        field.text = "Hello";
        field.DeactivateInputField();
        toggle.isOn = true;

        EngineHost.Reset();
        Scene(build);
        Assert.Equal(("Hello", true), (field.text, toggle.isOn));
    }

    static ValidatedInputField Field(GameObject parent, string name, string pattern)
    {
        var field = Child<ValidatedInputField>(parent, name);
        field.RequiredPattern = pattern;
        Child<Image>(field.gameObject, "Incorrect");
        return field;
    }

    [Fact]
    public void ValidatedFieldsShowIncorrectAndMakeTheirButtonInteractableOnlyWhenAllMatch()
    {
        ValidatedInputField id = null, title = null;
        Button send = null;
        Scene(() =>
        {
            var panel = new GameObject("Panel");
            id = Field(panel, "Id", "^[0-9]+$");
            title = Field(panel, "Title", ".");
            send = Child<Button>(panel, "Send");
            send.gameObject.AddComponent<ValidatedInputDependent>().ValidatedInputFields = new[] { id, title };
        });
        EngineHost.Frame();
        GameObject incorrect = id.transform.Find("Incorrect").gameObject;
        Assert.True(incorrect.activeSelf);
        Assert.False(send.interactable);
        id.text = "42";
        EngineHost.Frame();
        Assert.False(incorrect.activeSelf);
        Assert.False(send.interactable);
        title.text = "Hi";
        EngineHost.Frame();
        Assert.True(send.interactable);
    }

    [Fact]
    public void MoreButtonTogglesAPopupWhoseItemsRunTheirActions()
    {
        var item = EngineHost.CreatePrefab("Item");
        item.AddComponent<Button>();
        Child<Text>(item, "Label");
        var popup = EngineHost.CreatePrefab("Popup");
        popup.AddComponent<Popup>().ItemPrefab = item;
        MoreButton more = null;
        Scene(() =>
        {
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            more = Child<MoreButton>(canvas, "More");
            more.PopupPrefab = popup;
        });
        int cleared = 0;
        more.MenuItems = new[] { new MoreButton.PopupMenuItem("Clear", () => cleared++), new MoreButton.PopupMenuItem("Cancel", null) };
        EngineHost.Frame();

        Program.Run("click Canvas/More".Split(' '));
        Transform open = EngineHost.Find("Canvas/Popup(Clone)").transform;
        Assert.Equal(new[] { "Clear", "Cancel" }, open.GetComponentsInChildren<Text>().Select(t => t.text));
        Program.Run("click Canvas/Popup(Clone)/Item(Clone)".Split(' '));
        Assert.Equal(1, cleared);
        Program.Run("click Canvas/More".Split(' '));
        EngineHost.Frame();
        Assert.Null(EngineHost.Find("Canvas/Popup(Clone)"));
    }

    [Fact]
    public void WaitForInitializedHidesUntilTheManagerIsReadyAndButtonHelperGreysADisabledButton()
    {
        EngineHost.SetField(UTNotifications.Manager.Instance, "Initialized", false);
        GameObject panel = null;
        Button button = null;
        Scene(() =>
        {
            panel = new GameObject("Panel");
            panel.AddComponent<WaitForInitialized>();
            button = new GameObject("Button").AddComponent<ButtonHelper>().GetComponent<Button>();
            Child<Text>(button.gameObject, "Label");
        });
        EngineHost.Frame();
        Assert.False(panel.activeSelf);
        UTNotifications.Manager.Instance.Initialize();
        Assert.True(panel.activeSelf);

        Text label = button.GetComponentInChildren<Text>();
        button.interactable = false;
        EngineHost.Frame();
        Assert.Equal(button.GetComponent<ButtonHelper>().DisabledColor, label.color);
        button.interactable = true;
        EngineHost.Frame();
        Assert.Equal(Color.white, label.color);
    }

    [Fact]
    public void CursorToggleFitToChildCameraColliderAndMenuButtonGraphic()
    {
        RectTransform box = null, content = null;
        BoxCollider2D bounds = null;
        Image image = null;
        EmptyGraphic empty = null;
        Scene(() =>
        {
            new GameObject("Cursor").AddComponent<HideShowCursor>();
            box = new GameObject("Box").AddComponent<RectTransform>();
            content = Child<RectTransform>(box.gameObject, "Content");
            content.sizeDelta = new Vector2(200, 50);
            var fit = box.gameObject.AddComponent<FitToRectTransform>();
            EngineHost.SetField(fit, "child", content);
            EngineHost.SetField(fit, "horizontal", true);
            EngineHost.SetField(fit, "vertical", true);
            EngineHost.SetField(fit, "padding", new Vector2(20, 10));
            EngineHost.SetField(fit, "minSize", new Vector2(100, 100));
            bounds = new GameObject("Bounds").AddComponent<CameraColliderConfigurator>().GetComponent<BoxCollider2D>();
            var menu = new GameObject("Menu").AddComponent<MenuButtonEmptyGraphic>();
            EngineHost.SetField(menu, "image", image = Child<Image>(menu.gameObject, "Icon"));
            EngineHost.SetField(menu, "emptyGraphic", empty = Child<EmptyGraphic>(menu.gameObject, "Hit"));
        });
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Frame();
        Assert.False(Cursor.visible);
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Frame();
        Assert.False(Cursor.visible);
        Frames(0.3f);
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Frame();
        Assert.True(Cursor.visible);

        Assert.Equal(new Vector2(220, 100), box.sizeDelta);
        content.sizeDelta = new Vector2(300, 120);
        image.raycastTarget = false;
        EngineHost.Frame();
        Assert.Equal(new Vector2(320, 130), box.sizeDelta);
        Assert.False(empty.raycastTarget);
        Assert.Equal(new Vector2(5.625f, 10f), bounds.size);
    }

    [Fact]
    public void MatchingAnimationLastsUntilBothParticleSystemsHaveEnded()
    {
        var prefab = EngineHost.CreatePrefab("MatchingAnimation");
        var animation = prefab.AddComponent<MatchingAnimation>();
        animation.starsParticleSystem = Child<ParticleSystem>(prefab, "Stars");
        animation.ringsParticleSystem = Child<ParticleSystem>(prefab, "Rings");
        animation.starsParticleSystem.duration = 0.5f;
        GameObject copy = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Frames(0.75f);
        Assert.True(copy);
        Frames(0.5f);
        Assert.False(copy);
    }

    static TextMesh Piece(string op, int value)
    {
        var piece = new GameObject("Piece").AddComponent<GamePiece>();
        piece.pieceOperator = op;
        piece.pieceValue = value;
        Child<MeshRenderer>(piece.gameObject, "label").gameObject.AddComponent<TextMesh>();
        piece.gameObject.AddComponent<AdjustSortingLayer>();
        return piece.GetComponentInChildren<TextMesh>();
    }

    [Fact]
    public void PieceLabelsShowOperatorAndValueAndAStarWhilePaused()
    {
        GamePlayControllerScript.instance = null;
        TextMesh[] labels = null;
        Scene(() =>
        {
            new GameObject("GamePlayController").AddComponent<GamePlayControllerScript>();
            labels = new[] { Piece("+", 5), Piece("-", 0), Piece("*", 3) };
        });
        GamePlayControllerScript.instance.SetGameState("IS_PLAYING");
        EngineHost.Frame();
        Assert.Equal(new[] { "5", "0", "*3" }, labels.Select(l => l.text));
        Assert.Equal(1, labels[0].GetComponent<MeshRenderer>().sortingOrder);
        GamePlayControllerScript.instance.SetGameState("IS_PAUSED");
        EngineHost.Frame();
        Assert.All(labels, l => Assert.Equal("*", l.text));
        GamePlayControllerScript.instance.SetGameState("IS_PLAYING");
        EngineHost.Frame();
        Assert.Equal("*3", labels[2].text);
    }

    [Fact]
    public void QueryValuesAndTheAndroidApiLevel()
    {
        Assert.Equal("two", URLUtils.GetQueryValue("https://example.com/page?a=1&b=two?x", "b"));
        string log = Output(() => Assert.Equal(" ", URLUtils.GetQueryValue("https://example.com/page?a=1", "b")));
        Assert.Contains("[error] [BI.URLUtils] An error has occured:", log);

        var failure = Assert.Throws<TypeInitializationException>(() => ToolShed.Android.OS.Build.Version.api);
        Assert.Contains("Android", failure.InnerException.Message);
    }
}
