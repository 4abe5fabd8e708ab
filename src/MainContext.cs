/*
 * Builds the root injection setup and starts the game. mapBindings binds code-created singletons,
 * then the scene objects by value, then signals, signal-to-command pairs and window mediators.
 * postBindings fills the [Inject] members of the scene objects, which Unity created and the
 * injector did not, and then starts Boot on the MainContextView. The scene objects found in
 * mapBindings are kept in fields so that postBindings and Boot can reach them.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.context.impl;

/// <summary>
/// The root context (the MainContext scene). Every binding is cross-context, so the later contexts
/// (GameplayUI, LevelSelection, MapEditor) and the windows, which register with this first context,
/// see them. The scene services are found in the scene, bound to their objects and injected. Once
/// every object of the scene has woken (PlayerSave subscribes to its own changes in Awake), the save
/// is initialized, then sign-in and the focus service, and the boot dispatches
/// LevelOrientationSignal: its generated map reaches InitializeGameplayCommand, which opens GDPR,
/// OnBoarding or LevelSelector.
/// </summary>
public class MainContext : BI.Strange.BIContext
{
    /// <summary>
    /// Filled only by the FindObjectOfType calls in mapBindings; each one stays null if its type is
    /// absent from the scene.
    /// </summary>
    private PlayerSave playerSave;
    private WindowFactory windowFactory;
    private SoundService soundService;
    private GeneralParametersProvider generalParametersProvider;
    private IQConfigProvider iqConfigProvider;
    private ApplicationFocussService applicationFocussService;
    private SocialServicesContainer socialServicesContainer;
    private LevelManager levelManager;
    private GamePlayControllerScript gamePlayControllerScript;

    public MainContext(ContextView view) : base(view) { }

    /// <summary>
    /// Runs before postBindings, so every binding made here exists before the Inject calls there
    /// resolve the scene objects' dependencies.
    /// </summary>
    protected override void mapBindings()
    {
        // SERVICES
        injectionBinder.Bind<BI.Analytics.IAnalyticsService>().To<BI.Analytics.AnalyticsService>().ToSingleton().CrossContext();
        // ToSingleton with no value: the injector builds one instance on first request and hands
        // that same one to every later request, both in this context and, through CrossContext, in
        // the later ones.
        injectionBinder.Bind<BI.Ads.IAdService>().To<BI.Ads.AdService>().ToSingleton().CrossContext();
        injectionBinder.Bind<BI.Social.SocialService>().ToSingleton().CrossContext();
        injectionBinder.Bind<BI.Audio.SoundManager>().ToSingleton().CrossContext();

        // MODELS
        injectionBinder.Bind<CurrentGameplayInfo>().ToSingleton().CrossContext();
        injectionBinder.Bind<GameplayWrapper>().ToSingleton().CrossContext();
        injectionBinder.Bind<HintsService>().ToSingleton().CrossContext();
        injectionBinder.Bind<ColorConfigProvider>().ToSingleton().CrossContext();
        injectionBinder.Bind<CrossPromoModel>().ToSingleton().CrossContext();
        injectionBinder.Bind<LevelContainer>().ToSingleton().CrossContext();
        injectionBinder.Bind<MapGeneratorWrapper>().ToSingleton().CrossContext();
        injectionBinder.Bind<TouchPositionContainer>().ToSingleton().CrossContext();

        // SCENE SERVICES
        playerSave = Object.FindObjectOfType<PlayerSave>();
        windowFactory = Object.FindObjectOfType<WindowFactory>();
        soundService = Object.FindObjectOfType<SoundService>();
        generalParametersProvider = Object.FindObjectOfType<GeneralParametersProvider>();
        iqConfigProvider = Object.FindObjectOfType<IQConfigProvider>();
        applicationFocussService = Object.FindObjectOfType<ApplicationFocussService>();
        socialServicesContainer = Object.FindObjectOfType<SocialServicesContainer>();
        levelManager = Object.FindObjectOfType<LevelManager>();
        gamePlayControllerScript = Object.FindObjectOfType<GamePlayControllerScript>();

        // PlayerSave is bound twice to the same object, once under IPlayerSave and once under its
        // own type, so both kinds of injection share one save state.
        injectionBinder.Bind<IPlayerSave>().ToValue(playerSave).CrossContext();
        injectionBinder.Bind<PlayerSave>().ToValue(playerSave).CrossContext();
        injectionBinder.Bind<WindowFactory>().ToValue(windowFactory).CrossContext();
        injectionBinder.Bind<SoundService>().ToValue(soundService).CrossContext();
        injectionBinder.Bind<GeneralParametersProvider>().ToValue(generalParametersProvider).CrossContext();
        injectionBinder.Bind<IQConfigProvider>().ToValue(iqConfigProvider).CrossContext();
        injectionBinder.Bind<ApplicationFocussService>().ToValue(applicationFocussService).CrossContext();
        injectionBinder.Bind<SocialServicesContainer>().ToValue(socialServicesContainer).CrossContext();
        injectionBinder.Bind<LevelManager>().ToValue(levelManager).CrossContext();
        injectionBinder.Bind<GamePlayControllerScript>().ToValue(gamePlayControllerScript).CrossContext();

        // SIGNALS
        injectionBinder.Bind<OnPlayerSaveChangeSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<StartGameplaySignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<GameplayWonCompleteSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<GameplayModelWonSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<MoveCompletedSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<MovePossibleSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<EmergencyInstantiateTipSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<EnableDisableHintsSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<LevelOrientationBeginSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<MapViewLoadAnimationCompleteSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<MapViewInvertAnimationCompleteSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<IAPTransactionCompletedSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<CoinsIAPTransactionCompletedSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<InitializeSingletonsSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<ShowHideMenuSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<ShowHideLogoSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<ShowHideScreenCaptureSignal>().ToSingleton().CrossContext();
        injectionBinder.Bind<ShowHideTooltipSignal>().ToSingleton().CrossContext();

        // COMMANDS (each signal becomes a cross-context singleton)
        commandBinder.Bind<InitializeGameplaySignal>().To<InitializeGameplayCommand>();
        commandBinder.Bind<LevelOrientationSignal>().To<LevelOrientationCommand>();
        commandBinder.Bind<UserTapOnTileSignal>().To<UserTapOnTileCommand>();
        commandBinder.Bind<HandlePlayerInputSignal>().To<HandlePlayerInputCommand>();
        commandBinder.Bind<HintsButtonClickedSignal>().To<HintsButtonClickedCommand>();
        commandBinder.Bind<OnEmptyMoveEndedSignal>().To<OnEmptyMoveEndedCommand>();
        commandBinder.Bind<InitializeCurrentGameplayInfoSignal>().To<InitializeCurrentGameplayInfoCommand>();
        commandBinder.Bind<TryShowCrossPromoSignal>().To<TryShowCrossPromoCommand>();
        commandBinder.Bind<TryShowAdSignal>().To<TryShowAdCommand>();

        // WINDOWS (created outside any context view, so they register here)
        mediationBinder.Bind<IAPWindow>().To<IAPWindowMediator>();
        mediationBinder.Bind<IAPButtonView>().To<IAPButtonMediator>();
        mediationBinder.Bind<IAPWindowCloseButton>().To<IAPWindowCloseButtonMediator>();
        mediationBinder.Bind<IAPWindowNeverButton>().To<IAPWindowNeverButtonMediator>();
        mediationBinder.Bind<CoinsIAPWindow>().To<CoinsIAPWindowMediator>();
        mediationBinder.Bind<CoinsIAPWindowCloseButton>().To<CoinsIAPWindowCloseButtonMediator>();
        mediationBinder.Bind<CoinsIAPWindowNeverButton>().To<CoinsIAPWindowNeverButtonMediator>();
        mediationBinder.Bind<Give5Button>().To<Give5ButtonMediator>();
        mediationBinder.Bind<NeverButton>().To<NeverButtonMediator>();
        mediationBinder.Bind<NotNowButton>().To<NotNowButtonMediator>();
        mediationBinder.Bind<HintsYesButton>().To<HintsYesButtonMediator>();
        mediationBinder.Bind<HintsNoButton>().To<HintsNoButtonMediator>();
        mediationBinder.Bind<IQShareNowButton>().To<IQShareNowMediator>();
        mediationBinder.Bind<IQNoThanksButton>().To<IQNoThanksMediator>();
        mediationBinder.Bind<ApplicationQuitButton>().To<ApplicationQuitButtonMediator>();
        mediationBinder.Bind<TipView>().To<TipMediator>();
    }

    /// <summary>
    /// Runs after mapBindings, so every binding is in place when the scene objects are injected
    /// below.
    /// </summary>
    protected override void postBindings()
    {
        base.postBindings();

        // Unity built these objects, so their [Inject] properties stay unset until these calls
        // fill them from the bindings above.
        injectionBinder.injector.Inject(playerSave);
        injectionBinder.injector.Inject(windowFactory);
        injectionBinder.injector.Inject(soundService);
        injectionBinder.injector.Inject(generalParametersProvider);
        injectionBinder.injector.Inject(iqConfigProvider);
        injectionBinder.injector.Inject(applicationFocussService);
        injectionBinder.injector.Inject(socialServicesContainer);
        injectionBinder.injector.Inject(levelManager);
        injectionBinder.injector.Inject(gamePlayControllerScript);

        // Boot needs a MonoBehaviour to run as a coroutine, and the MainContextView in the scene
        // hosts it. Boot stops if that object is destroyed or its GameObject is deactivated.
        Object.FindObjectOfType<MainContextView>().StartCoroutine(Boot());
    }

    // Runs on the first frame, after every object of the scene has woken.
    private IEnumerator Boot()
    {
        // Resumes on the next frame, after Awake and Start have run on the objects that were
        // active at load.
        yield return null;

        ((IPlayerSave)playerSave).Initialize(new BI.Save.CloudSaveService(), new BI.Save.LocalSaveService());
        socialServicesContainer.Initialize();
        applicationFocussService.Initialize();

        // The signal is the cross-context singleton created by the command binding above; Dispatch
        // runs LevelOrientationCommand.
        injectionBinder.GetInstance<LevelOrientationSignal>().Dispatch();
    }
}
