// Stand-in for Unity's UI and event libraries (UnityEngine.UI, UnityEngine.Events): just enough for
// the scripts to run headless; not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.RemoveAll(l => l == call);
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>Calls a snapshot of the listeners, so listeners may rebind while it runs.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.RemoveAll(l => l == call);
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>Calls a snapshot of the listeners, so listeners may rebind while it runs.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        internal override void CopyValuesTo(Component clone) => ((Graphic)clone).color = color;
    }

    public class Text : Graphic
    {
        string value = "";

        /// <summary>Null is stored as "".</summary>
        public string text
        {
            get => value;
            set => this.value = value ?? "";
        }

        internal override void CopyValuesTo(Component clone)
        {
            base.CopyValuesTo(clone);
            ((Text)clone).value = value;
        }
    }

    public class Image : Graphic
    {
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>Fresh (no listeners) on a clone.</summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        /// <summary>Fresh (no listeners) on a clone.</summary>
        public ToggleEvent onValueChanged = new ToggleEvent();

        bool on;

        /// <summary>Setting a different value stores it, then invokes onValueChanged with it.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        internal override void CopyValuesTo(Component clone) => ((Toggle)clone).on = on;
    }

    public class InputField : MonoBehaviour
    {
        string value = "";

        /// <summary>Null is stored as "".</summary>
        public string text
        {
            get => value;
            set => this.value = value ?? "";
        }

        internal override void CopyValuesTo(Component clone) => ((InputField)clone).value = value;
    }
}
