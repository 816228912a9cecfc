// Stand-in for UnityEngine.UI: widgets hold their state and nothing is drawn. The host's tap clicks a
// Button or flips a Toggle (see PlayerLoop.cs).
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ToggleGroup : Behaviour { }

    /// <summary>In a group, turning one toggle on turns the others off, and a tap on the one that is on leaves it on.</summary>
    public class Toggle : Behaviour
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        [SerializeField] bool m_bIsOn;

        public bool isOn
        {
            get => m_bIsOn;
            set
            {
                if (m_bIsOn == value) return;
                m_bIsOn = value;
                if (value && group != null)
                    foreach (Toggle t in PlayerLoop.AllObjects().SelectMany(g => g.m_ltComponents.OfType<Toggle>()))
                        if (t != this && t.group == group) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        internal void Tap() => isOn = group == null ? !isOn : true;
    }
}
