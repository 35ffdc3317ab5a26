// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.Events) and TextMeshPro (TMPro):
// the widgets' values and events, with nothing drawn. Not the packages themselves.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public UnityEngine.Object target;
        public string methodName;
    }

    /// <summary>Listeners set in the inspector are kept on clones, pointing at the cloned targets; runtime ones are not.</summary>
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> persistentCalls = new List<PersistentCall>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>Host side: what the inspector wires.</summary>
        public void AddPersistentListener(UnityEngine.Object target, string methodName) =>
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in persistentCalls.ToList()) call.target.GetType().GetMethod(call.methodName).Invoke(call.target, null);
            foreach (var listener in listeners.ToList()) listener();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var listener in listeners.ToList()) listener(arg0);
        }

        /// <summary>For the widgets: a new value is stored and invoked, the same one is ignored.</summary>
        internal void Change(ref T0 field, T0 value)
        {
            if (EqualityComparer<T0>.Default.Equals(field, value)) return;
            field = value;
            Invoke(value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>A new value invokes onValueChanged.</summary>
        public float value
        {
            get => m_Value;
            set => onValueChanged.Change(ref m_Value, value);
        }
    }
}

namespace TMPro
{
    public class TMP_Dropdown : MonoBehaviour
    {
        [Serializable]
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        [SerializeField] int m_Value;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        /// <summary>A new value invokes onValueChanged with the index.</summary>
        public int value
        {
            get => m_Value;
            set => onValueChanged.Change(ref m_Value, value);
        }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options.Select(text => new OptionData { text = text }));
        public void RefreshShownValue() { }
    }

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
