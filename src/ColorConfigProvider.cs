using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class ColorConfigProvider
{
    public void Initialize(int levelID) { }
    public Color GetForegroundColor() => default;
    public Color GetForegroundOnColor() => default;
    public Color GetTileColor(int index) => default;
}
