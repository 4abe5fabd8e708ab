/*
 * Holds a level's tiles keyed by ID, the tip tile ID (-1 when there is none) and the hint moves.
 * Clone rebuilds every tile and hint against the new map, so all references point into the copy.
 * GetTile returns null for a missing ID, while AddTile rejects duplicates.
 * FindRealContentSizeAndShift measures the bounding box of the tile positions for layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapModel
{
    public Dictionary<int, TileModel> tiles { get; private set; }
    /// <summary>
    /// ID of the tile where the player's line currently ends. The value -1 means no tip, as set by
    /// Initialize and by GameplayModel when no moves remain.
    /// </summary>
    public int tip;
    public bool tutorial { get; private set; }

    public List<MoveData> hintData { get; private set; }

    public MapModel(bool tutorial) {
        this.tutorial = tutorial;
        Initialize();
    }

    public MapModel Clone() {
        MapModel mapModelClone = MapFactory.CreateMap(tutorial);
        foreach (KeyValuePair<int, TileModel> tile in tiles) {
            mapModelClone.AddTile(tile.Value.Clone(mapModelClone));
        }

        mapModelClone.tip = tip;
        // Hints are cloned only after all tiles are added, because MoveData.Clone looks up tiles
        // by ID in the new map.
        if(hintData.Count != 0) {
            for(int i = 0; i < hintData.Count; i++) {
                mapModelClone.hintData.Add(hintData[i].Clone(mapModelClone));
            }
        }
        return mapModelClone;
    }

    public void Initialize()
    {
        tiles = new Dictionary<int, TileModel>() ;
        tip = -1;
        hintData = new List<MoveData>();
    }

    public void AddTile(TileModel tile)
    {
        // A repeated ID throws instead of replacing the tile already stored.
        if (tiles.ContainsKey(tile.id))
        {
            throw new Exception("Already occupied!");
        }
        tiles[tile.id] = tile;
    }

    public TileModel GetTile(int id)
    {
        return tiles.ContainsKey(id) ? tiles[id] : null;
    }

    public TileModel PopTile(int id)
    {
        TileModel tile = GetTile(id);
        if(tile != null)
        {
            tiles.Remove(tile.id);
        }
        return tile;
    }

    public int FindHighestTileID()
    {
        // Stays -1 when the map has no tiles.
        int highestID = -1;
        foreach (KeyValuePair<int, TileModel> pair in tiles)
        {
            if(pair.Value.id > highestID)
            {
                highestID = pair.Value.id;
            }
        }
        return highestID;
    }

    public Tuple<Vector2, Vector2> FindRealContentSizeAndShift()
    {
        float minX = float.MaxValue;
        // The maxima start at 0, so the measured box always reaches at least 0 on each axis.
        float maxX = 0.0f;

        float minY = float.MaxValue;
        float maxY = 0.0f;

        foreach (KeyValuePair<int, TileModel> pair in tiles) {
            if (pair.Value.position.x < minX) {
                minX = pair.Value.position.x;
            }
            if (pair.Value.position.x > maxX) {
                maxX = pair.Value.position.x;
            }

            if (pair.Value.position.y < minY) {
                minY = pair.Value.position.y;
            }
            if (pair.Value.position.y > maxY) {
                maxY = pair.Value.position.y;
            }
        }

        // The size counts tile cells inclusively: x positions from 2 to 5 give a width of 5 - 2 +
        // 1 = 4, with a shift x of 2.
        Vector2 contentSize = new Vector2(maxX - minX + 1.0f, maxY - minY + 1.0f);
        Vector2 shift = new Vector2(minX, minY);

        return new Tuple<Vector2, Vector2>(contentSize, shift);
    }
}
