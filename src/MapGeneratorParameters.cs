using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class MapGeneratorParameters
{
    public int minMultiConnectionTiles;
    public int maxSingleConnectionTiles;
    public int maxConnectionsPerTile;
    public int mapSizeXMin;
    public int mapSizeXMax;
    public int mapSizeYMax;
    public int minTiles;
    public int maxTiles;
    public int minPathLenght;
    public int maxPathLenght;
    public int maxOneSide;
    public float standardPriority;
    public float oneSidePriority;
}
