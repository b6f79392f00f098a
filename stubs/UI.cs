// Stand-in for Unity's UI package (Text, Slider, Toggle, Button) and its events (UnityEngine.Events):
// only what the game's scripts and the example host use. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    /// <summary>The value is held between minValue and maxValue.</summary>
    public class Slider : Behaviour
    {
        float min, max = 1, current;
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Math.Clamp(value, min, max); }
    }

    public class Selectable : MonoBehaviour
    {
        internal bool held;
        public bool interactable { get; set; } = true;

        protected virtual void Start() { }

        /// <summary>True while the host holds it, and it is active and interactable.</summary>
        protected bool IsPressed() => held && interactable && gameObject.activeInHierarchy;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        /// <summary>A change, whoever makes it, is sent to onValueChanged, as in Unity.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
