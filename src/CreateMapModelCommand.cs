/*
 * Snapshots every editor tile in the injected dictionary into SerializedTile records (id,
 * position, connections, tip flag). It then stores the serialized map as the controller's current
 * level, replacing whatever was loaded before.
 */
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

public class CreateMapModelCommand : Command
{
  [Inject]
  public InitializeGameplaySignal initializeGameplaySignal { get; set; }

  [Inject]
  public Dictionary<int, EditorTileView> tiles { get; set; }

  [Inject]
  public MapEditorController mapEditorController { get; set; }

  [Inject]
  public GameplayWrapper gameplayWrapper { get; set; }

  public override void Execute()
  {
    List<SerializedTile> map_data = new List<SerializedTile>();
    foreach (KeyValuePair<int, EditorTileView> pair in tiles)
    {
      // Position is read from the tile's transform in world space at the moment the command runs.
      map_data.Add(new SerializedTile(pair.Value.id, pair.Value.transform.position, pair.Value.connections, pair.Value.tipExistant));
    }
    mapEditorController.currentLoadedLevel = MapSerializer.Serialize(map_data, null);
  }
}
