// Stand-in for Unity's Input System package (UnityEngine.InputSystem): actions bound to one control path
// each, and a device side for the host. Not the package itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputActionAsset : ScriptableObject { }

    public class InputAction
    {
        internal static readonly List<InputAction> enabled = new List<InputAction>();
        public readonly string name;
        readonly string binding;
        object value;

        public event Action<CallbackContext> performed, canceled;

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            this.binding = binding;
        }

        public void Enable()
        {
            if (!enabled.Contains(this)) enabled.Add(this);
        }

        public void Disable() => enabled.Remove(this);

        /// <summary>Host side, the device: actuating a control performs every enabled action bound to it.</summary>
        public static void Actuate(string controlPath, object controlValue = null)
        {
            foreach (var action in enabled.Where(a => a.binding == controlPath).ToList())
            {
                action.value = controlValue;
                action.performed?.Invoke(new CallbackContext(action));
            }
        }

        /// <summary>Host side, the device: releasing a control cancels them, and their value is the default again.</summary>
        public static void Release(string controlPath)
        {
            foreach (var action in enabled.Where(a => a.binding == controlPath).ToList())
            {
                action.value = null;
                action.canceled?.Invoke(new CallbackContext(action));
            }
        }

        public struct CallbackContext
        {
            readonly InputAction action;
            internal CallbackContext(InputAction action) { this.action = action; }
            public T ReadValue<T>() where T : struct => action.value is T value ? value : default;
        }
    }
}
