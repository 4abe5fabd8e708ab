// Stand-in for Unity's UnityEngine.UI: graphics (colour, raycast target), Image, Text with a one-line monospace
// text generator, and the selectables (Button, InputField, Toggle) with their value events. Nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public Button.ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class InputField : Selectable
    {
        string m_Text = "";

        // Set by code, by the host or a test as by the user's typing: a change fires onValueChanged, as Unity does.
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (value == m_Text) return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }
        public InputField.SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public InputField.OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        // The user leaves the field: onEndEdit with its text.
        public void DeactivateInputField() { onEndEdit.Invoke(m_Text); }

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
        public bool interactable { get; set; } = true;

        Graphic m_TargetGraphic;
        // As a Unity scene holds it, the graphic on the selectable's own object unless another is assigned.
        public Graphic targetGraphic
        {
            get { return m_TargetGraphic != null ? m_TargetGraphic : GetComponent<Graphic>(); }
            set { m_TargetGraphic = value; }
        }
        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        // interactable, and no CanvasGroup among its parents turns interaction off.
        public bool IsInteractable()
        {
            if (!interactable) return false;
            foreach (var group in GetComponentsInParent<CanvasGroup>())
                if (group.enabled && !group.interactable) return false;
            return true;
        }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get; set; } = 14;
        // Lays out this text as it stands when asked.
        public TextGenerator cachedTextGenerator => new TextGenerator(this);
    }

    public class Toggle : Selectable
    {
        bool m_IsOn;

        // A change fires onValueChanged, as Unity does.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (value == m_IsOn) return;
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }
        public Toggle.ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

}
