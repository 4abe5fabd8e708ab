using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class GameplayWrapper
{
    public GameplayModel gameplayModel { get; }
    public MapModel mapModel { get; }
    public void InitializeGameplay(MapModel mapModel) { }
}
