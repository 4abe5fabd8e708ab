using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class MapGeneratorTileModel
{
    public MapGeneratorTileModel(int id, Point2D position) { }
    public int id { get; }
    public Point2D position { get; }
    public List<ConnectionModel> connections { get; }
    public ConnectionModel GetConnection(int targetID) => default;
    public void AddEmptyConnection(int targetID, bool disabledDueToOneSide) { }
}
