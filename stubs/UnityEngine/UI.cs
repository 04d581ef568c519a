// Stand-in for the Unity engine: UI (UnityEngine.UI widgets, UnityEngine.Events, the UIBehaviour base of
// UnityEngine.EventSystems). Widgets hold their values; a Submit press clicks the selected button.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction ();
    public delegate void UnityAction<T0> (T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener (UnityAction call) { listeners.Add(call); }
        public void RemoveListener (UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners () { listeners.Clear(); }

        public void Invoke ()
        {
            foreach (UnityAction a in listeners.ToArray())
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener (UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener (UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners () { listeners.Clear(); }

        public void Invoke (T0 arg0)
        {
            foreach (UnityAction<T0> a in listeners.ToArray())
            {
                try { a(arg0); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : UIBehaviour
    {
        /// <summary>The selected widget (the event system's current selection); null at scene load.</summary>
        public static Selectable current;

        public bool interactable = true;

        public virtual void Select () { current = this; }

        static Button clicked;

        /// <summary>A mouse click on the button, which the event system handles in the next frame.</summary>
        public static void Click (Button b) { clicked = b; }

        /// <summary>The event system's frame: a click selects and clicks its button, a Submit press
        /// clicks the selected one, if it is active and interactable.</summary>
        internal static void HandleInput ()
        {
            if (clicked != null)
            {
                clicked.Select();
                clicked = null;
            }
            else if (!Input.GetButtonDown("Submit")) return;
            if (current is Button b && b != null && b.isActiveAndEnabled && b.interactable) b.onClick.Invoke();
        }
    }

    public class Button : Selectable
    {
        readonly UnityEvent click = new UnityEvent();

        public UnityEvent onClick { get { return click; } }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;
        public float minValue = 0f, maxValue = 1f;
        readonly UnityEvent<float> changed = new UnityEvent<float>();

        public UnityEvent<float> onValueChanged { get { return changed; } }

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                changed.Invoke(v);
            }
        }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow { }
}
