using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public struct DegAngle
{
    public float val;
    public DegAngle(float val) { }
    public static DegAngle GetVectorAngle(Vector2 vector) => default;
    public static DegAngle FindCenterAngle(DegAngle from, DegAngle to) => default;
    public static float GetSectionLength(DegAngle from, DegAngle to) => default;
    public static bool operator <(DegAngle a, DegAngle b) => default;
    public static bool operator >(DegAngle a, DegAngle b) => default;
    public static bool operator <=(DegAngle a, DegAngle b) => default;
    public static bool operator >=(DegAngle a, DegAngle b) => default;
}
