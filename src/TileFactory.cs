using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates TileModels, giving each tile its own copies of the passed ConnectionModels, so later
/// fill changes do not reach the caller's list. A null list is passed through, and TileModel
/// replaces it with an empty one.
/// </summary>
public static class TileFactory
{
    public static TileModel CreateTile(int id, Vector2 position, MapModel mapModel, List<ConnectionModel> connections)
    {
        if (connections != null) {
            List<ConnectionModel> copyConnections = new List<ConnectionModel>();
            foreach (ConnectionModel connection in connections) {
                copyConnections.Add(new ConnectionModel(connection.targetID, connection.disabledDueToOneSide, connection.filled));
            }
            return new TileModel(id, position, mapModel, copyConnections);
        }

        return new TileModel(id, position, mapModel, connections);
    }
}
