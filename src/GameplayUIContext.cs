/*
 * Sets up the StrangeIoC context for the gameplay UI. It declares four bool-carrying signals and
 * binds one shared LevelOrientationDataContainer for injection. It also maps each UI view type to
 * its mediator, so a mediator is created and injected for every bound view that registers with the
 * context. Once all bindings are in place, postBindings injects dependencies into the scene's
 * MenuNativeButtonController, which is not wired through a mediator.
 */
using BI.Localization;
using BI.Strange;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

/// <summary>
/// Carries a bool; in the mediators here, true shows the Facebook button and hides the in-game
/// menu.
/// </summary>
public class ShowHideMenuSignal : Signal<bool> {}

public class ShowHideLogoSignal : Signal<bool> {}

public class ShowHideScreenCaptureSignal : Signal<bool> {}

public class ShowHideTooltipSignal : Signal<bool> { }

public class GameplayUIContext : BIContext {
    public GameplayUIContext(ContextView view) : base(view) {}

    protected override void mapBindings() {
        // ToSingleton makes every injection receive the same instance.
        injectionBinder.Bind<LevelOrientationDataContainer>().ToSingleton();

        //OTHER
        mediationBinder.Bind<ShowLeaderboardsButtonView>().To<ShowLeaderboardsButtonMediator>();
        mediationBinder.Bind<GPSButtonView>().To<GPSButtonMediator>();
        mediationBinder.Bind<ShareButton>().To<ShareButtonMediator>();
        mediationBinder.Bind<UIButtonView>().To<UIButtonMediator>();
        mediationBinder.Bind<TouchPanelView>().To<TouchPanelMediator>();
        mediationBinder.Bind<MenuButtonView>().To<MenuButtonMediator>();
        mediationBinder.Bind<CoinsButtonView>().To<CoinsButtonMediator>();
        mediationBinder.Bind<BottomPanelAnimatedButtonView>().To<BottomPanelAnimatedButtonMediator>();

        mediationBinder.Bind<SoundButtonView>().To<SoundButtonMediator>();
        mediationBinder.Bind<RemoveAdsButton>().To<RemoveAdsButtonMediator>();
        mediationBinder.Bind<GiftIconView>().To<GiftIconMediator>();
        mediationBinder.Bind<LogoView>().To<LogoMediator>();
        mediationBinder.Bind<UIButtonSound>().To<UIButtonSoundMediator>();
        mediationBinder.Bind<FacebookButton>().To<FacebookButtonMediator>();
        mediationBinder.Bind<InstagramButton>().To<InstagramButtonMediator>();
        mediationBinder.Bind<HintsButton>().To<HintsButtonMediator>();

        //MENU BUTTONS
        mediationBinder.Bind<IngameMenu>().To<IngameMenuMediator>();
        mediationBinder.Bind<IngameRestartButton>().To<IngameRestartButtonMediator>();
        mediationBinder.Bind<IngameTopMenu>().To<IngameTopMenuMediator>();

        BindOrietnationButtons();
    }

    private void BindOrietnationButtons() {
        LocalizationService.GetApplicationLanguage();
        mediationBinder.Bind<RestartButton>().To<RestartButtonMediator>();
        mediationBinder.Bind<NextLevelButtonView>().To<NextLevelButtonMediator>();
    }

    protected override void postBindings() {
        base.postBindings();
        // Runs after base.postBindings so every binding exists when the controller's injected
        // members are resolved.
        injectionBinder.injector.Inject(GameObject.FindObjectOfType<MenuNativeButtonController>());
    }
}
/// <summary>
/// Scene-side component that pairs a game object with GameplayUIContext.
/// </summary>
public class GameplayUIContextView : BIContextView<GameplayUIContext> {
}
