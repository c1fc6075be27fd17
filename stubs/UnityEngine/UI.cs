// Stand-in for Unity's UI (UnityEngine.UI), UnityEvent, the EventSystem, Analytics and the SceneManagement namespace; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // An instantiated copy gets its own event with the same listeners.
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
            {
                listener();
            }
        }

        internal override UnityEventBase Copy()
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }

        internal override UnityEventBase Copy()
        {
            UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    // Setting the value clamps it and tells onValueChanged when it changed.
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float minValueField;
        private float maxValueField = 1f;
        private float valueField;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue
        {
            get { return minValueField; }
            set
            {
                minValueField = value;
                Set(valueField);
            }
        }

        public float maxValue
        {
            get { return maxValueField; }
            set
            {
                maxValueField = value;
                Set(valueField);
            }
        }

        public float value
        {
            get { return valueField; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float newValue = Mathf.Clamp(input, minValueField, maxValueField);
            if (valueField == newValue)
            {
                return;
            }
            valueField = newValue;
            onValueChanged.Invoke(newValue);
        }
    }

    public class Scrollbar : Selectable
    {
        private float valueField;
        private float sizeField = 0.2f;

        public float value
        {
            get { return valueField; }
            set { valueField = Mathf.Clamp01(value); }
        }

        public float size
        {
            get { return sizeField; }
            set { sizeField = Mathf.Clamp01(value); }
        }
    }

    // The player's typing ends in onEndEdit with the text.
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public string text { get; set; } = "";

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    // The host's taps reach tiles through their gestures and buttons through onClick: no pointer is ever over the UI.
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        internal override void EngineEnabled(bool enabled)
        {
            if (enabled && current is null)
            {
                current = this;
            }
            else if (!enabled && ReferenceEquals(current, this))
            {
                current = null;
            }
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0
    }

    // Each event is written to standard error.
    public static class Analytics
    {
        /// <summary>
        /// Always returns Ok, while Unity can report failures such as analytics being disabled or
        /// an event with too many parameters.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                parts.Add(pair.Key + "=" + pair.Value);
            }
            Console.Error.WriteLine("Analytics.CustomEvent: " + customEventName + " {" + string.Join(", ", parts) + "}");
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The game only names this namespace; the host builds the one scene (Host.BeginScene/EndScene).
    internal static class SceneManager
    {
    }
}
