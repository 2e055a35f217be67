// Stand-in for the Unity engine's event and UI modules (UnityEngine.Events, UnityEngine.UI,
// UnityEngine.EventSystems): events with runtime and persistent (editor-wired) listeners, and the UI
// components as plain state holders. Nothing is drawn; the host raises clicks and edits itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    // A listener wired as in the editor: a method, by name, on a target object.
    [Serializable]
    public class PersistentCall
    {
        public UnityEngine.Object target;
        public string methodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public void AddPersistentListener(UnityEngine.Object target, string methodName)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        // Calls the parameterless method of each persistent listener whose target is alive; its
        // exceptions reach the caller.
        protected void InvokePersistent()
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target != null)
                {
                    MethodInfo method = Engine.FindMethod(call.target.GetType(), call.methodName, 0);
                    method.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke()
        {
            InvokePersistent();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] private UnityAction<T0> m_Calls;

        public void AddListener(UnityAction<T0> call) { m_Calls += call; }
        public void RemoveListener(UnityAction<T0> call) { m_Calls -= call; }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            m_Calls?.Invoke(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] private float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    // text is a plain property; the host calls onEndEdit.Invoke(text) after typing.
    public class InputField : MonoBehaviour
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
        }
    }

    public class Toggle : MonoBehaviour
    {
    }

    public class Slider : MonoBehaviour
    {
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        // A click, as the host's "send PATH OnPointerClick" makes it.
        public void OnPointerClick(BaseEventData eventData)
        {
            m_OnClick.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerDown,
        PointerClick,
    }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        // The entries there at the start; a callback may remove or add entries.
        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            for (int i = 0, n = triggers.Count; i < n && i < triggers.Count; i++)
            {
                Entry entry = triggers[i];
                if (entry.eventID == id)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        // Raised by the host's "send PATH OnPointerDown" and "send PATH OnPointerClick".
        public void OnPointerDown(BaseEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public void OnPointerClick(BaseEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void Awake()
        {
            current = this;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
