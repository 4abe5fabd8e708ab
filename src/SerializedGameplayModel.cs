/*
 * Converts between runtime maps and their stored form. SerializedMoveData replaces each tile
 * reference in a MoveData with its ID, using -1 for null, and Deserialize resolves those IDs back
 * through a given MapModel. MapSerializer builds a MapModel from serialized tiles and hints, and
 * flattens a MapModel into a new LevelObject. Connection lists are copied entry by entry instead
 * of sharing ConnectionModel objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SerializedMoveData
{
    public int source;
    public int destination;
    public bool undo;
    public int tipPositionTile;

    public bool simpleUndo;

    public SerializedMoveData() {
    }

    public SerializedMoveData(int source, int destination, bool undo, int tipPositionTile, bool simpleUndo) {
        this.source = source;
        this.destination = destination;
        this.undo = undo;
        this.tipPositionTile = tipPositionTile;
        this.simpleUndo = simpleUndo;
    }

    public SerializedMoveData(MoveData moveData) {
        source = moveData.source == null ? -1 : moveData.source.id;
        destination = moveData.destination == null ? -1 : moveData.destination.id;
        undo = moveData.undo;
        tipPositionTile = moveData.tipPositionTile == null ? -1 : moveData.tipPositionTile.id;
        simpleUndo = moveData.simpleUndo;
    }

    /// <summary>
    /// Resolves IDs with GetTile, so all tiles must already be in the map; an ID with no tile also
    /// becomes null.
    /// </summary>
    public MoveData Deserialize(MapModel mapModel) {
        MoveData originalMoveData = new MoveData();
        originalMoveData.source = source == -1 ? null : mapModel.GetTile(source);
        originalMoveData.destination = destination == -1 ? null : mapModel.GetTile(destination);
        originalMoveData.undo = undo;
        originalMoveData.tipPositionTile = tipPositionTile == -1 ? null : mapModel.GetTile(tipPositionTile);
        originalMoveData.simpleUndo = simpleUndo;
        return originalMoveData;
    }
}


public static class MapSerializer
{
    public static MapModel Deserialize(LevelObject serializedMap)
    {
        return Deserialize(serializedMap.tiles, serializedMap.hintsData, serializedMap.tutorial);
    }

    public static MapModel Deserialize(List<SerializedTile> tiles, List<SerializedMoveData> hintsData, bool tutorial)
    {
        MapModel mapModel = MapFactory.CreateMap(tutorial);
        for (int i = 0; i < tiles.Count; i++)
        {
            List<ConnectionModel> copyConnections = new List<ConnectionModel>();
            foreach (ConnectionModel connection in tiles[i].connections)
            {
                copyConnections.Add(new ConnectionModel(connection.targetID, connection.disabledDueToOneSide, connection.filled));
            }
            // Each tile takes its index in the list as its ID, so the third entry becomes tile 2.
            mapModel.AddTile(TileFactory.CreateTile(i, tiles[i].position, mapModel, copyConnections));

            // If several entries are flagged, the last one flagged sets the tip.
            if (tiles[i].tipExistent)
            {
                mapModel.tip = tiles[i].id;
            }
        }

        // Hints are resolved after the loop, once every tile exists; a null list leaves hintData
        // empty.
        if(hintsData != null) {
            foreach(SerializedMoveData hintData in hintsData) {
                mapModel.hintData.Add(hintData.Deserialize(mapModel));
            }
        }

        return mapModel;
    }

    public static LevelObject Serialize(List<SerializedTile> tiles, List<SerializedMoveData> hintData) {
        // Unity ScriptableObjects are created through CreateInstance, not new; only tiles and
        // hintsData are set, and the other fields keep their defaults.
        LevelObject levelObject = ScriptableObject.CreateInstance<LevelObject>();
        levelObject.tiles = tiles;
        levelObject.hintsData = hintData;
        return levelObject;
    }

    public static LevelObject Serialize(MapModel map)
    {
        return Serialize(SerializeTiles(map.tiles, map.tip), SerializeHintData(map.hintData));
    }

    public static List<SerializedTile> SerializeTiles(Dictionary<int, TileModel> tiles, int tip)
    {
        List<SerializedTile> serializedTiles = new List<SerializedTile>();
        foreach (KeyValuePair<int, TileModel> pair in tiles)
        {
            List<ConnectionModel> copyConnections = new List<ConnectionModel>();

            foreach(ConnectionModel connection in pair.Value.connections)
            {
                copyConnections.Add(new ConnectionModel(connection.targetID, connection.disabledDueToOneSide, connection.filled));
            }

            // tipExistent is true only for the tile whose ID equals tip, so a tip of -1 marks no
            // tile.
            serializedTiles.Add(new SerializedTile(pair.Value.id, pair.Value.position, copyConnections, pair.Value.id == tip));
        }

        return serializedTiles;
    }

    public static List<SerializedMoveData> SerializeHintData(List<MoveData> originalMoveData) {
        List<SerializedMoveData> serializedMoveData = new List<SerializedMoveData>();
        foreach(MoveData moveData in originalMoveData) {
            serializedMoveData.Add(new SerializedMoveData(moveData));
        }
        return serializedMoveData;
    }
}
