/*
 * Serializes the gameplay model's moves as hint data onto the controller's current level, then
 * saves that level through the controller.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

public class SaveHintsClickedCommand : Command
{
  [Inject]
  public GameplayWrapper gameplayWrapper { get; set; }

  [Inject]
  public MapEditorController mapEditorController { get; set; }

  public override void Execute()
  {
    // Overwrites any hint data the level already carries.
    mapEditorController.currentLoadedLevel.hintsData = MapSerializer.SerializeHintData(gameplayWrapper.gameplayModel.moves);
    mapEditorController.Save();
  }
}
