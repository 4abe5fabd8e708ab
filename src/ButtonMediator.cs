using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class ButtonMediator<T> : BI.Strange.BIMediator<T>
{
    protected virtual void OnClick() { }
    public void OnPointerClick(PointerEventData eventData) { }
}
