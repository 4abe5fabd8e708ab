using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class Point2D
{
    public int x;
    public int y;
    public Point2D(int x, int y) { }
    public static Point2D minusOne { get; }
    public static Point2D FromDirection(Direction direction) => default;
    public Vector3 ToVector3() => default;
}
