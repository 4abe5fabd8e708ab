// The MainContext scene: the context view and, under it (so they are kept across scene loads with it), the
// scene services MainContext finds and binds, with the window prefabs of the WindowFactory.
using System;
using System.Collections.Generic;
using System.Linq;
using BI.Windows;
using UnityEngine;
using UnityEngine.Purchasing;
using Category = LocalizationManager.TranslationCategory;

public static partial class Scenes
{
    // The no-ads products IAPController handles: the ids its purchase switch compares with, read from the
    // string constants (ldstr) of its compiled OnPurchaseComplete, as a scene would hold them on its buttons.
    static readonly string[] NoAdsProducts = ProductIds(typeof(IAPController).GetMethod("OnPurchaseComplete"));

    /// <summary>
    /// Scans the IL of method for ldstr instructions and returns the string literals they load that
    /// contain a dot, each once, in order of first appearance; for literals "x.y", "Done", "x.y" it
    /// returns just ["x.y"].
    /// </summary>
    static string[] ProductIds(System.Reflection.MethodInfo method)
    {
        byte[] il = method.GetMethodBody().GetILAsByteArray();
        var ids = new List<string>();
        // Stops four bytes short of the end, so the opcode at i and its four-byte operand at
        // i+1..i+4 always fit in the array.
        for (int i = 0; i + 4 < il.Length; i++)
        {
            // A candidate is the ldstr opcode byte followed by a token whose last, little-endian
            // top byte marks the user-string heap; any other byte pair is skipped.
            if (il[i] != 0x72 || il[i + 4] != 0x70) continue;
            // The four operand bytes form the metadata token, which the declaring module resolves
            // back to the literal.
            string constant = method.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
            // Only dotted literals count as product ids, and repeats are dropped, so literals
            // without a dot are left out.
            if (constant.Contains('.') && !ids.Contains(constant)) ids.Add(constant);
        }
        return ids.ToArray();
    }

    /// <summary>
    /// Builds the MainContext root with a MainContextView and every scene service as a child, then
    /// fills the fields a scene would serialize: level backgrounds, localization files, the scene
    /// fader and the WindowFactory's window prefabs.
    /// </summary>
    public static void MainContextScene()
    {
        var context = NewNode("MainContext");
        context.AddComponent<MainContextView>();

        NewNode("PlayerSave", context).AddComponent<PlayerSave>();
        var levelManager = NewNode("LevelManager", context).AddComponent<LevelManager>();
        // One background per level index from 0 to maxIqLevelIndex; with a maximum of 4 that is
        // level_background_0 through level_background_4.
        levelManager.levelBackgroundSpriteList = Arts("level_background", LevelManager.maxIqLevelIndex + 1).ToList();
        NewNode("SoundService", context).AddComponent<SoundService>();
        NewNode("GamePlayController", context).AddComponent<GamePlayControllerScript>();
        NewNode("GeneralParametersProvider", context).AddComponent<GeneralParametersProvider>();
        NewNode("ApplicationFocussService", context).AddComponent<ApplicationFocussService>();
        NewNode("IQConfigProvider", context).AddComponent<IQConfigProvider>();
        NewNode("SocialServicesContainer", context).AddComponent<SocialServicesContainer>();

        var localization = NewNode("LocalizationManager", context).AddComponent<LocalizationManager>();
        // One LocalizationDirectory per TranslationCategory name, each holding only an English
        // file loaded from Resources/Localization/<category>/en; Resources.Load gives null when no
        // such asset exists.
        localization.localizationFiles = Enum.GetNames(typeof(Category)).Select(category =>
            new LocalizationManager.LocalizationDirectory(category, new List<LocalizationManager.LocalizationFile>
            {
                new LocalizationManager.LocalizationFile("en", Resources.Load<TextAsset>("Localization/" + category + "/en")),
            })).ToList();

        var sceneManager = NewNode("SceneManager", context).AddComponent<SceneManagerScript>();
        // The fader fills the SceneManager object and is switched off at once, so the scene starts
        // without it covering the screen.
        sceneManager.fader = NewStretched("Fader", sceneManager.gameObject);
        sceneManager.fader.SetActive(false);

        var factory = NewNode("WindowFactory", context).AddComponent<WindowFactory>();
        // Each prefab goes into the factory field of that name, so these strings have to follow
        // any rename of WindowFactory's fields.
        EngineHost.SetField(factory, "loaderPrefab", LoaderWindowPrefab());
        EngineHost.SetField(factory, "errorWindowPrefab", ErrorWindowPrefab());
        EngineHost.SetField(factory, "iapWindowPrefab", IAPWindowPrefab());
        EngineHost.SetField(factory, "coinsIAPWindowPrefab", CoinsIAPWindowPrefab());
        EngineHost.SetField(factory, "applicationQuitWindowPrefab", ApplicationQuitWindowPrefab());
        EngineHost.SetField(factory, "rateWindowPrefab", RateWindowPrefab());
    }

    static LoaderWindow LoaderWindowPrefab()
    {
        var prefab = NewWindowPrefab("LoaderWindow");
        // The spinner image carries the LoaderAnimator; the text below sits 200 units under the
        // window centre.
        NewImage("Spinner", prefab, "loader", 200, 200).gameObject.AddComponent<LoaderAnimator>();
        NewLocalizedText("Text", prefab, Category.UI, "LOADING_TEXT", true, 600, 80, 0, -200);
        // The LoaderWindow is added last, once its spinner and text children exist.
        return prefab.AddComponent<LoaderWindow>();
    }

    // The error window: its message, and a Close button that hides it.
    static Window ErrorWindowPrefab()
    {
        var prefab = NewWindowPrefab("ErrorWindow");
        // The InfoWindow is added before the panel is built, so its Hide can be bound as the Close
        // button's listener.
        var window = prefab.AddComponent<InfoWindow>();
        var panel = NewImage("Panel", prefab, "window_panel", 800, 600).gameObject;
        // The message text becomes the window's description field, 80 units above the panel
        // centre.
        EngineHost.SetField(window, "description", NewLocalizedText("Message", panel, Category.UI, "ERROR_MESSAGE", false, 700, 300, 0, 80));
        NewLabelledButton("Close", panel, Category.UI, "CLOSE_TEXT", window.Hide, 300, 100, 0, -200);
        return window;
    }

    // A shop window prefab: its TweenWindow and NativeButtonController, handed to its T.
    static T ShopWindowPrefab<T>(string name) where T : Component
    {
        var prefab = NewWindowPrefab(name);
        var window = prefab.AddComponent<TweenWindow>();
        var native = prefab.AddComponent<NativeButtonController>();
        // T is added after the TweenWindow and NativeButtonController, so both exist when they are
        // handed to it.
        var shop = prefab.AddComponent<T>();
        EngineHost.SetField(shop, "window", window);
        EngineHost.SetField(shop, "nativeButtonController", native);
        return shop;
    }

    // The remove-ads window: a buy button (IAPButton + IAPButtonView) for each product IAPController handles,
    // their purchase events wired to IAPController, and the close and never buttons.
    static IAPWindow IAPWindowPrefab()
    {
        var iapWindow = ShopWindowPrefab<IAPWindow>("IAPWindow");
        var prefab = iapWindow.gameObject;
        // The controller shares the prefab with the window and is given it; every buy button below
        // reports its purchase results to this controller.
        var controller = prefab.AddComponent<IAPController>();
        EngineHost.SetField(controller, "iapWindow", iapWindow);

        // A 900 by 1400 panel, so its edges are at y = ±700, and the title at 600 and the bottom
        // buttons at -560 stay inside it.
        var panel = NewImage("Panel", prefab, "window_panel", 900, 1400).gameObject;
        NewLocalizedText("Title", panel, Category.UI, "REMOVE_ADS_TITLE", true, 800, 100, 0, 600);
        // One buy button per product id, in the order ProductIds found them; with no ids, no buy
        // button is made.
        for (int i = 0; i < NoAdsProducts.Length; i++)
        {
            string productId = NoAdsProducts[i];
            // Buttons are named NoAds, NoAds2, NoAds3 and stacked 160 units apart from y = 420, so
            // three products sit at 420, 260 and 100; no onClick listener is given, since purchase
            // events come through the IAPButton.
            var buy = NewLabelledButton(i == 0 ? "NoAds" : "NoAds" + (i + 1), panel, Category.UI, "BUY_TEXT", null, 600, 120, 0, 420 - i * 160).gameObject;
            var iapButton = buy.AddComponent<IAPButton>();
            iapButton.productId = productId;
            // Both purchase outcomes of this product go to the controller's handlers.
            iapButton.onPurchaseComplete.AddListener(controller.OnPurchaseComplete);
            iapButton.onPurchaseFailed.AddListener(controller.OnPurchaseFailed);
            var view = buy.AddComponent<IAPButtonView>();
            EngineHost.SetField(view, "iapButton", iapButton);
            EngineHost.SetField(view, "iapWindow", iapWindow);
        }
        // Close and Never sit 200 units either side of centre near the panel's bottom edge; each
        // gets its behaviour from the component added to it, not from onClick.
        var close = NewLabelledButton("Close", panel, Category.UI, "CLOSE_TEXT", null, 300, 100, -200, -560).gameObject;
        EngineHost.SetField(close.AddComponent<IAPWindowCloseButton>(), "iapWindow", iapWindow);
        var never = NewLabelledButton("Never", panel, Category.UI, "NEVER_TEXT", null, 300, 100, 200, -560).gameObject;
        EngineHost.SetField(never.AddComponent<IAPWindowNeverButton>(), "iapWindow", iapWindow);
        return iapWindow;
    }

    // The coins shop window: its close and never buttons.
    static CoinsIAPWindow CoinsIAPWindowPrefab()
    {
        var coinsWindow = ShopWindowPrefab<CoinsIAPWindow>("CoinsIAPWindow");
        var prefab = coinsWindow.gameObject;

        // A 1000-high panel, so the title at 400 and the buttons at -360 lie inside its ±500
        // edges.
        var panel = NewImage("Panel", prefab, "window_panel", 900, 1000).gameObject;
        NewLocalizedText("Title", panel, Category.UI, "COINS_TITLE", true, 800, 100, 0, 400);
        var close = NewLabelledButton("Close", panel, Category.UI, "CLOSE_TEXT", null, 300, 100, -200, -360).gameObject;
        // The coins window's close and never components receive the window under the same field
        // name, iapWindow.
        EngineHost.SetField(close.AddComponent<CoinsIAPWindowCloseButton>(), "iapWindow", coinsWindow);
        var never = NewLabelledButton("Never", panel, Category.UI, "NEVER_TEXT", null, 300, 100, 200, -360).gameObject;
        EngineHost.SetField(never.AddComponent<CoinsIAPWindowNeverButton>(), "iapWindow", coinsWindow);
        return coinsWindow;
    }

    // The quit window: its message, the quit button (ApplicationQuitButton) and a Cancel button that hides it.
    static Window ApplicationQuitWindowPrefab()
    {
        var prefab = NewWindowPrefab("ApplicationQuitWindow");
        // The TweenWindow is added first so its Hide can serve as the Cancel listener.
        var window = prefab.AddComponent<TweenWindow>();
        var panel = NewImage("Panel", prefab, "window_panel", 800, 600).gameObject;
        NewLocalizedText("Message", panel, Category.UI, "QUIT_MESSAGE", false, 700, 200, 0, 120);
        // Quit gets no onClick listener; leaving the application is left to the
        // ApplicationQuitButton it carries.
        NewLabelledButton("Quit", panel, Category.UI, "QUIT_TEXT", null, 300, 100, -180, -180).gameObject.AddComponent<ApplicationQuitButton>();
        NewLabelledButton("Cancel", panel, Category.UI, "CANCEL_TEXT", window.Hide, 300, 100, 180, -180);
        return window;
    }

    // The rate window: Give5, Never and NotNow, each also hiding the window.
    static Window RateWindowPrefab()
    {
        var prefab = NewWindowPrefab("RateWindow");
        // The TweenWindow comes first, since all three buttons bind its Hide.
        var window = prefab.AddComponent<TweenWindow>();
        var panel = NewImage("Panel", prefab, "window_panel", 800, 900).gameObject;
        NewLocalizedText("Title", panel, Category.UI, "RATE_TITLE", true, 700, 100, 0, 350);
        NewLocalizedText("Message", panel, Category.UI, "RATE_MESSAGE", false, 700, 200, 0, 180);
        // The three buttons are stacked 150 units apart at y = 0, -150 and -300; each hides the
        // window through onClick and also carries its own button component.
        NewLabelledButton("Give5", panel, Category.UI, "RATE_GIVE5", window.Hide, 500, 100, 0, 0).gameObject.AddComponent<Give5Button>();
        NewLabelledButton("Never", panel, Category.UI, "RATE_NEVER", window.Hide, 500, 100, 0, -150).gameObject.AddComponent<NeverButton>();
        NewLabelledButton("NotNow", panel, Category.UI, "RATE_NOT_NOW", window.Hide, 500, 100, 0, -300).gameObject.AddComponent<NotNowButton>();
        return window;
    }
}
