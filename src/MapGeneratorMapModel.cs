using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class MapGeneratorMapModel
{
    public MapGeneratorMapModel(Point2D size) { }
    public Point2D size { get; }
    public MapGeneratorTileModel GetTile(int x, int y) => default;
    public MapGeneratorTileModel GetTile(Point2D position) => default;
    public MapGeneratorTileModel GetTile(int id) => default;
    public void AddTile(MapGeneratorTileModel tile) { }
    public MapGeneratorTileModel PopTile(Point2D position) => default;
    public List<MapGeneratorTileModel> GetNotNullTiles() => default;
    public List<Point2D> GetEmptyPositions() => default;
    public List<Point2D> GetAdjacentPositions(Point2D position) => default;
}
