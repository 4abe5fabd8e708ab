using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class CurrentGameplayInfo
{
    public long startPlayTime;
    public int currentLevelID;
    public bool special;
    public int gamesStarted;
    public event UnityAction Changed;
    public void ResetTimeCounter() { }
    public void ActivateSpecial(int id) { }
}
