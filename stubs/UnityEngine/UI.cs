// Stand-in for the game engine's UI and event types (UnityEngine.UI, UnityEngine.Events): state only, no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }

        internal UnityEvent Copy(Func<Delegate, Delegate> remap)
        {
            var e = (UnityEvent)MemberwiseClone();
            e.listeners = listeners.ConvertAll(l => (UnityAction)remap(l));
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        /// <summary>
        /// A plain field here, so setting it raises no event, unlike Unity, where setting isOn
        /// invokes onValueChanged.
        /// </summary>
        public bool isOn;
    }

    public class Slider : Selectable
    {
        float _value;
        public float minValue;
        public float maxValue = 1;
        public float value { get { return _value; } set { _value = Mathf.Clamp(value, minValue, maxValue); } }
    }
}
