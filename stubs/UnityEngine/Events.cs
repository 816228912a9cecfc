// Stand-in for UnityEngine.Events: UnityEvent with the listeners code adds and the calls a prefab
// wires (a method of a component, with an optional fixed argument).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string method;
        /// <summary>The fixed argument as JSON text, or null to pass the event's own argument.</summary>
        public string arg;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_ltCalls = new List<PersistentCall>();

        internal void InvokePersistent(object[] args)
        {
            foreach (PersistentCall call in m_ltCalls.ToArray())
            {
                if (call.target == null) continue;
                MethodInfo mi = PlayerLoop.FindMethod(call.target.GetType(), call.method);
                if (mi == null) throw new MissingMethodException(call.target.GetType().Name, call.method);
                ParameterInfo[] ps = mi.GetParameters();
                // A wired argument is kept here as text and parsed by the parameter's type, where
                // Unity keeps it typed in the serialized call and can pass an object reference
                // too; a number is parsed as a double and converted, so "2.5" for an int parameter
                // gives 2.
                object[] arr = ps.Length == 0 ? new object[0]
                    : call.arg == null ? args
                    : new[] { ps[0].ParameterType == typeof(string) ? call.arg.Trim('"')
                        : Convert.ChangeType(ps[0].ParameterType == typeof(bool) ? (object)bool.Parse(call.arg) : double.Parse(call.arg, CultureInfo.InvariantCulture), ps[0].ParameterType) };
                mi.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, arr, null);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_ltListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_ltListeners.Add(call);
        public void RemoveListener(UnityAction call) => m_ltListeners.Remove(call);

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction a in m_ltListeners.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_ltListeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_ltListeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => m_ltListeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> a in m_ltListeners.ToArray()) a(arg0);
        }
    }
}
