using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class PlayerInputData
{
    public int targetTileID;
    public bool probe;
    public bool chainUndo;
    public int chainUndoTileID;
}
