/*
 * Wires the map editor's context. It binds the scene's MapEditorController as a value, maps four
 * signals to their commands, registers four singleton signals and two view-mediator pairs, then
 * injects into the controller. After all bindings, postBindings dispatches InitializeEditorSignal,
 * which starts the editor.
 */
using UnityEngine;
using BI.Strange;
using strange.extensions.context.impl;

public class MapEditorContext : BIContext
{
  public MapEditorContext(ContextView view) : base(view)
  {
  }

  protected override void mapBindings()
  {
    // FindObjectOfType returns null when the scene has no controller, and that null is what gets
    // bound.
    MapEditorController mapEditorController = Object.FindObjectOfType<MapEditorController>();
    injectionBinder.Bind<MapEditorController>().ToValue(mapEditorController);

    commandBinder.Bind<InitializeEditorSignal>().To<InitializeEditorCommand>();
    commandBinder.Bind<CreateMapModelSignal>().To<CreateMapModelCommand>();
    commandBinder.Bind<PlayCurrentMapClickedSignal>().To<PlayCurrentMapClickedCommand>();
    commandBinder.Bind<SaveHintsClickedSignal>().To<SaveHintsClickedCommand>();

    injectionBinder.Bind<CreateMapViewSignal>().ToSingleton();
    injectionBinder.Bind<CreateMapClickedSignal>().ToSingleton();
    injectionBinder.Bind<LoadMapClickedSignal>().ToSingleton();
    injectionBinder.Bind<EditorTileSelectedSignal>().ToSingleton();

    mediationBinder.Bind<EditorMapView>().To<EditorMapMediator>();
    mediationBinder.Bind<EditorTileView>().To<EditorTileMediator>();

    // Injected after every binding above, so its injections can resolve against the complete set.
    injectionBinder.injector.Inject(mapEditorController);
  }

  protected override void postBindings()
  {
    base.postBindings();
    injectionBinder.GetInstance<InitializeEditorSignal>().Dispatch();
  }
}
