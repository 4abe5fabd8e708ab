using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class LevelContainer
{
    public bool HasCustomLevel(int levelID) => default;
    public LevelObject GetCustomLevel(int levelID) => default;
    public bool HasBakedLevel(int levelID) => default;
    public Tuple<int, int> GetBakedLevelDataAndParametersID(int levelID) => default;
}
