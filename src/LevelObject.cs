/*
 * Stored form of a level: a ScriptableObject with serialized tiles, hint moves, flags and
 * notification text, which MapSerializer converts to and from a MapModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelObject : ScriptableObject
{
    public int id;
    public List<SerializedTile> tiles;
    public List<SerializedMoveData> hintsData;
    public bool tutorial;
    public bool forcePosition;
    public string notificationTitle;
    public string notificationText;
}

[Serializable]
public class SerializedTile
{
    public int id;
    public Vector2 position;
    public List<ConnectionModel> connections;
    /// <summary>
    /// Marks the tile where the tip starts; MapSerializer sets MapModel.tip from it and writes it
    /// as id == tip.
    /// </summary>
    public bool tipExistent;

    public SerializedTile(int id, Vector2 position, List<ConnectionModel> connections, bool tipExistent)
    {
        this.id = id;
        this.position = position;
        this.connections = connections;
        this.tipExistent = tipExistent;
    }
}
