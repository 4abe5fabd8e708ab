using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public Button.ButtonClickedEvent onClick { get; }
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; }
        public virtual bool raycastTarget { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; }
    }

    public class InputField : Selectable
    {
        public string text { get; set; }
        public InputField.SubmitEvent onEndEdit { get; }
        public InputField.OnChangeEvent onValueChanged { get; }
        public class OnChangeEvent : UnityEvent<string>
        {
        }
        public class SubmitEvent : UnityEvent<string>
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; }
        public Image image { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; }
        public TextGenerator cachedTextGenerator { get; }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
        public Toggle.ToggleEvent onValueChanged { get; }
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

}
