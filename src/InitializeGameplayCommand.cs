/*
 * Sets up gameplay for an injected MapModel. The wrapper builds the gameplay around the map and
 * the started-game count rises. Hints and colors are then prepared for the current level ID, and
 * fetched remote config is activated. Finally the first scene is chosen from two player-save
 * flags.
 */
using BI.Backend;
using BI.Data.Save.PlayerSave;
using BI.Scenes;
using BI.States;
using GameStates;
using UnityEngine.SceneManagement;
using strange.extensions.command.impl;

public class InitializeGameplayCommand : Command
{
    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    [Inject]
    public MapModel mapModel { get; set; }

    [Inject]
    public bool ui { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    [Inject]
    public TryShowAdSignal tryShowInterstitialSignal { get; set; }

    [Inject]
    public ColorConfigProvider colorConfigProvider { get; set; }

    [Inject]
    public StartGameplaySignal startGameplaySignal { get; set; }

    [Inject]
    public HintsService hintsService { get; set; }

    [Inject]
    public IQConfigProvider iqConfigProvider { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    public override void Execute()
    {
        // The hint setup below reads gameplayWrapper.gameplayModel, so this call has to come
        // first.
        gameplayWrapper.InitializeGameplay(mapModel);
        // LevelOrientationCommand reads this count: once it is above zero, non-special levels try
        // to show an ad.
        currentGameplayInfo.gamesStarted++;

        // initialization of the hint system
        hintsService.Initialize(gameplayWrapper.gameplayModel, currentGameplayInfo.currentLevelID);

        RemoteConfig.ActivateFetched();

        colorConfigProvider.Initialize(currentGameplayInfo.currentLevelID);

        // jump to GDPR, onboarding, or level selector
        if (playerSave.isGdprDisplayed == true) {
            // The GDPR scene comes before everything else. Onboarding follows only when GDPR has
            // been shown and onboarding has not, and otherwise the level selector opens.
            if (playerSave.isOnboardingDisplayed == true) {
                SceneController.LoadScene("LevelSelector", LoadSceneMode.Single);
            }
            else {
                SceneController.LoadScene("OnBoarding", LoadSceneMode.Single);
            }
        }
        else {
            SceneController.LoadScene("GDPR", LoadSceneMode.Single);
        }
    }
}
