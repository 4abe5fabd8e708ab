/*
 * Plays the level being edited. It calls ActivateSpecial with -1, deserializes the controller's
 * current level and dispatches it with false to gameplay initialisation.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

public class PlayCurrentMapClickedCommand : Command
{
  [Inject]
  public GameplayWrapper gameplayWrapper { get; set; }

  [Inject]
  public InitializeGameplaySignal initializeGameplaySignal { get; set; }

  [Inject]
  public MapEditorController mapEditorController { get; set; }

  [Inject]
  public CurrentGameplayInfo currentGameplayInfo { get; set; }

  public override void Execute()
  {
    currentGameplayInfo.ActivateSpecial(-1);
    // Requires currentLoadedLevel to be set, for example by CreateMapModelCommand or a load.
    initializeGameplaySignal.Dispatch(MapSerializer.Deserialize(mapEditorController.currentLoadedLevel), false);
  }
}
