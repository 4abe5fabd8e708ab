using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class Tuple<T1, T2>
{
    public T1 first;
    public T2 second;
    public Tuple(T1 first, T2 second) { }
}
