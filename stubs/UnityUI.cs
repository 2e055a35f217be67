// Stand-in for the Unity engine's event and UI modules (UnityEngine.Events, UnityEngine.UI,
// UnityEngine.EventSystems): events with runtime and persistent (editor-wired) listeners, and the UI
// components as plain state holders. Nothing is drawn; the host raises clicks and edits itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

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

        public int GetPersistentEventCount()
        {
            return m_PersistentCalls.Count;
        }

        public UnityEngine.Object GetPersistentTarget(int index)
        {
            return m_PersistentCalls[index].target;
        }

        public string GetPersistentMethodName(int index)
        {
            return m_PersistentCalls[index].methodName;
        }

        // Calls each persistent listener whose target is alive; the first argument (if any) goes to a
        // one-parameter method, otherwise the method is called without arguments.
        protected void InvokePersistent(bool hasArg, object arg)
        {
            PersistentCall[] calls = m_PersistentCalls.ToArray();
            foreach (PersistentCall call in calls)
            {
                if (call == null || call.target == null || string.IsNullOrEmpty(call.methodName))
                {
                    continue;
                }
                MethodInfo method = FindMethod(call.target.GetType(), call.methodName, hasArg, arg);
                if (method == null)
                {
                    throw new MissingMethodException(call.target.GetType().Name, call.methodName);
                }
                object[] args = method.GetParameters().Length == 1 ? new object[] { arg } : new object[0];
                try
                {
                    method.Invoke(call.target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        static MethodInfo FindMethod(Type type, string name, bool hasArg, object arg)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                | BindingFlags.DeclaredOnly;
            MethodInfo noArgs = null;
            for (Type t = type; t != null && noArgs == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && hasArg && Accepts(ps[0].ParameterType, arg))
                    {
                        return m;
                    }
                    if (ps.Length == 0 && noArgs == null)
                    {
                        noArgs = m;
                    }
                }
            }
            return noArgs;
        }

        static bool Accepts(Type type, object arg)
        {
            if (arg == null)
            {
                return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            }
            return type.IsInstanceOfType(arg);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private UnityAction m_Calls;

        public void AddListener(UnityAction call) { m_Calls += call; }
        public void RemoveListener(UnityAction call) { m_Calls -= call; }
        public void RemoveAllListeners() { m_Calls = null; }

        public void Invoke()
        {
            InvokePersistent(false, null);
            UnityAction calls = m_Calls;
            if (calls != null)
            {
                calls();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] private UnityAction<T0> m_Calls;

        public void AddListener(UnityAction<T0> call) { m_Calls += call; }
        public void RemoveListener(UnityAction<T0> call) { m_Calls -= call; }
        public void RemoveAllListeners() { m_Calls = null; }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(true, arg0);
            UnityAction<T0> calls = m_Calls;
            if (calls != null)
            {
                calls(arg0);
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        [NonSerialized] private UnityAction<T0, T1, T2> m_Calls;

        public void AddListener(UnityAction<T0, T1, T2> call) { m_Calls += call; }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { m_Calls -= call; }
        public void RemoveAllListeners() { m_Calls = null; }

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            InvokePersistent(true, arg0);
            UnityAction<T0, T1, T2> calls = m_Calls;
            if (calls != null)
            {
                calls(arg0, arg1, arg2);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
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

        public virtual string text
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

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }

    public class Toggle : MonoBehaviour
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        // Setting a new value raises onValueChanged, as in Unity.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            m_IsOn = value;
        }
    }

    public class Slider : MonoBehaviour
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value, true);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value, true);
            }
        }

        // Clamped to minValue..maxValue; a new value raises onValueChanged, as in Unity.
        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            if (m_Value == v)
            {
                return;
            }
            m_Value = v;
            if (notify)
            {
                onValueChanged.Invoke(v);
            }
        }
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
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(BaseEventData eventData)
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
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Drop = 6,
        Scroll = 7,
        UpdateSelected = 8,
        Select = 9,
        Deselect = 10,
        Move = 11,
        InitializePotentialDrag = 12,
        BeginDrag = 13,
        EndDrag = 14,
        Submit = 15,
        Cancel = 16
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

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            for (int i = 0, n = triggers.Count; i < n && i < triggers.Count; i++)
            {
                Entry entry = triggers[i];
                if (entry.eventID == id && entry.callback != null)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        public virtual void OnPointerDown(BaseEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(BaseEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(BaseEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void Awake()
        {
            current = this;
        }

        void OnEnable()
        {
            current = this;
        }

        void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
