/*
 * A map tile with its outgoing connections, each keyed by target ID. GetConnection, CanFill,
 * FillConnection and UnfillConnection act on the first entry whose target matches. A connection
 * flagged disabledDueToOneSide cannot be filled and is ignored by HasConnection. It also does not
 * block CheckIfAllConnectionsAreFilled, which GameplayModel runs on every tile to detect a win.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileModel
{
    public int id { get; private set; }
    public Vector2 position { get; private set; }

    protected MapModel mapModel;

    public List<ConnectionModel> connections;

    public TileModel(int id, Vector2 position, MapModel mapModel, List<ConnectionModel> connections)
    {
        this.id = id;
        this.position = position;
        this.mapModel = mapModel;

        // A null list becomes empty, so the loops over connections need no null check.
        this.connections = connections == null ? new List<ConnectionModel>() : connections;
    }

    public virtual TileModel Clone(MapModel newMapModel) {

        // Each connection is copied and the clone is bound to newMapModel, so filling in the clone
        // leaves this tile unchanged.
        List<ConnectionModel> copyConnections = new List<ConnectionModel>();
        foreach (ConnectionModel connection in connections) {
            copyConnections.Add(new ConnectionModel(connection.targetID, connection.disabledDueToOneSide, connection.filled));
        }

        return new TileModel(id, new Vector2(position.x, position.y), newMapModel, copyConnections);
    }

    private void AddConnection(ConnectionModel connection)
    {
        connections.Add(connection);
    }

    public void AddConnection(TileModel target, bool disabledDueToOneSide, bool filled)
    {
        AddConnection(new ConnectionModel(target.id, disabledDueToOneSide, filled));
    }

    public void AddConnection(int targetID, bool disabledDueToOneSide, bool filled) {
        AddConnection(new ConnectionModel(targetID, disabledDueToOneSide, filled));
    }

    public ConnectionModel GetConnection(int targetID)
    {
        foreach(ConnectionModel connection in connections)
        {
            if(connection.targetID == targetID)
            {
                return connection;
            }
        }
        // Null when no connection targets the ID; IsConnectionFilled turns that into false.
        return null;
    }

    public ConnectionModel GetConnection(TileModel target)
    {
        return GetConnection(target.id);
    }

    public bool HasConnection(TileModel target)
    {
        foreach(ConnectionModel connection in connections)
        {
            // GameplayModel fills or unfills the reverse side only when this finds an enabled
            // connection back.
            if(connection.targetID == target.id && connection.disabledDueToOneSide == false)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsConnectionFilled(TileModel target)
    {
        return IsConnectionFilled(target.id);
    }

    public bool IsConnectionFilled(int targetID)
    {
        ConnectionModel connection = GetConnection(targetID);
        if(connection != null)
        {
            return connection.filled;
        }

        return false;
    }

    public bool CanFill(TileModel target)
    {
        foreach(ConnectionModel connection in connections)
        {
            if(connection.targetID == target.id)
            {
                // Only a connection to the target that is unfilled and not disabled allows
                // filling; no connection at all gives false.
                return !connection.filled && !connection.disabledDueToOneSide;
            }
        }

        return false;
    }

    public void FillConnection(TileModel target)
    {
        foreach(ConnectionModel connection in connections)
        {
            if(connection.targetID == target.id)
            {
                connection.filled = true;
                // Stops at the first match; a missing target leaves every connection unchanged.
                return;
            }
        }
    }

    public void UnfillConnection(TileModel target)
    {
        foreach (ConnectionModel connection in connections)
        {
            if (connection.targetID == target.id)
            {
                connection.filled = false;
                return;
            }
        }
    }

    public bool CheckIfAllConnectionsAreFilled()
    {
        foreach(ConnectionModel connection in connections)
        {
            // Disabled connections count as done, so a tile whose only connection is disabled
            // already passes.
            if(connection.filled == false && connection.disabledDueToOneSide == false)
            {
                return false;
            }
        }

        return true;
    }

}
