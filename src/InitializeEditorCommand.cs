/*
 * Starts the map editor by dispatching CreateMapViewSignal. Then, only when the controller's
 * parameters mark a load-button entry, it clears that flag and loads the level.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;

public class InitializeEditorCommand : Command
{
  [Inject]
  public MapEditorController controller { get; set; }

  [Inject]
  public CreateMapViewSignal createMapViewSignal { get; set; }

  [Inject]
  public MapEditorController mapEditorController { get; set; }

  public override void Execute()
  {
    createMapViewSignal.Dispatch();
    if (mapEditorController.parameters.loadedFromLoadButton)
    {
      // Cleared before loading so a later editor start does not repeat the load.
      mapEditorController.parameters.loadedFromLoadButton = false;
      mapEditorController.Load();
    }
  }
}
