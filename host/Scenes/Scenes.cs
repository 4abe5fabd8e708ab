// The scene table: for each scene the code that builds its objects, as the Unity scene would hold them.
// The helpers below make the pieces every scene builder uses (UI objects, images, texts, buttons, prefabs);
// each helper parents a new object before adding its components, so nothing wakes early.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("MainLoader", MainLoaderScene);
        EngineHost.RegisterScene("MainContext", MainContextScene);
        EngineHost.RegisterScene("GDPR", GDPRScene);
        EngineHost.RegisterScene("OnBoarding", OnBoardingScene);
        EngineHost.RegisterScene("LevelSelector", LevelSelectorScene);
        EngineHost.RegisterScene("Gameplay", GameplayScene);
        EngineHost.RegisterScene("GameplayUI", GameplayUIScene);
        EngineHost.RegisterScene("MapEditor", MapEditorScene);
    }

    // Screen size of the UI canvases (the stand-in camera's screen).
    public const float ScreenWidth = 1080, ScreenHeight = 1920;

    // A blank placeholder sprite (no art in the project), and a numbered set of them: name_0, name_1 ...
    public static Sprite Art(string name) => new Sprite(name);
    public static Sprite[] Arts(string name, int count) => Enumerable.Range(0, count).Select(i => Art(name + "_" + i)).ToArray();

    // A plain object under parent (a root of the scene being built when parent is null).
    public static GameObject NewNode(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    // A UI object of that size at (x, y) from its parent's centre.
    public static GameObject NewUI(string name, GameObject parent, float width, float height, float x = 0, float y = 0)
    {
        var rect = NewNode(name, parent).AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        rect.localPosition = new Vector3(x, y, 0);
        return rect.gameObject;
    }

    // A UI object filling its parent.
    public static GameObject NewStretched(string name, GameObject parent)
    {
        var rect = NewNode(name, parent).AddComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
        return rect.gameObject;
    }

    // A root canvas covering the screen.
    public static GameObject NewCanvas(string name)
    {
        var canvas = NewUI(name, null, ScreenWidth, ScreenHeight);
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    public static Image NewImage(string name, GameObject parent, string sprite, float width, float height, float x = 0, float y = 0)
    {
        var image = NewUI(name, parent, width, height, x, y).AddComponent<Image>();
        if (sprite != null) image.sprite = Art(sprite);
        return image;
    }

    // A full-size image behind its parent's other children.
    public static Image NewBackground(string name, GameObject parent, string sprite)
    {
        var image = NewStretched(name, parent).AddComponent<Image>();
        image.sprite = Art(sprite);
        return image;
    }

    public static Text NewText(string name, GameObject parent, string text, float width = 600, float height = 80, float x = 0, float y = 0)
    {
        var label = NewUI(name, parent, width, height, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // A fixed text of the screen: it holds the table's English words as authored, and a DynamicText with its
    // text id that localizes it at Start (titles and button labels in capitals).
    public static Text NewLocalizedText(string name, GameObject parent, LocalizationManager.TranslationCategory category, string textId, bool upperCase, float width = 600, float height = 80, float x = 0, float y = 0)
    {
        var label = NewText(name, parent, BI.Localization.LocalizationService.GetLocalization(textId, false), width, height, x, y);
        var dynamic = label.gameObject.AddComponent<DynamicText>();
        dynamic.category = category;
        dynamic.textIdDefault = textId;
        dynamic.caseType = upperCase ? DynamicText.TextCaseType.Uppercase : DynamicText.TextCaseType.Unchange;
        return label;
    }

    // A button (Image + Button) whose onClick calls onClick (when given), as the scene wires it.
    public static Button NewButton(string name, GameObject parent, string sprite, UnityAction onClick, float width = 300, float height = 100, float x = 0, float y = 0)
    {
        var button = NewImage(name, parent, sprite, width, height, x, y).gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    // A button with a localized label child "Text".
    public static Button NewLabelledButton(string name, GameObject parent, LocalizationManager.TranslationCategory category, string textId, UnityAction onClick, float width = 300, float height = 100, float x = 0, float y = 0)
    {
        var button = NewButton(name, parent, "button", onClick, width, height, x, y);
        NewLocalizedText("Text", button.gameObject, category, textId, true, width, height);
        return button;
    }

    // A UI prefab of that size (kept out of every scene until instantiated).
    public static GameObject NewUIPrefab(string name, float width, float height)
    {
        var prefab = EngineHost.CreatePrefab(name);
        prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return prefab;
    }

    // A window prefab (kept out of every scene until the WindowFactory instantiates it): a canvas of its own
    // with a CanvasGroup (faded by TweenWindow) and a dimmed full-screen image.
    public static GameObject NewWindowPrefab(string name)
    {
        var window = NewUIPrefab(name, ScreenWidth, ScreenHeight);
        window.AddComponent<Canvas>();
        window.AddComponent<CanvasGroup>();
        window.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        return window;
    }
}
