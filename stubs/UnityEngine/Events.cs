// Stand-in for UnityEngine.Events: UnityEvent with 0-2 arguments. Listeners added by the editor (persistent ones)
// name a target and a method, and are carried into an Instantiate copy pointed at the copy's parts; runtime ones are not.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal sealed class Persistent { public Object target; public string method; public object[] args; }
        internal List<Persistent> persistent = new();

        /// <summary>What the inspector's event list holds: call <paramref name="method"/> on <paramref name="target"/> (with fixed arguments, or the event's own).</summary>
        public void AddPersistentListener(Object target, string method, params object[] args) => persistent.Add(new Persistent { target = target, method = method, args = args });

        protected void InvokePersistent(object[] eventArgs)
        {
            foreach (var p in persistent.ToArray())
            {
                if (p.target == null) continue;
                var args = p.args.Length > 0 ? p.args : eventArgs;
                MethodInfo Find(int count)
                {
                    for (var t = p.target.GetType(); t != null; t = t.BaseType)
                        foreach (var c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (c.Name == p.method && c.GetParameters().Length == count) return c;
                    return null;
                }
                MethodInfo m = Find(args.Length);
                if (m == null && p.args.Length == 0 && (m = Find(0)) != null) args = p.args; // a method without parameters, as the inspector allows
                if (m == null) throw new MissingMethodException(p.target.GetType().Name, p.method);
                try { m.Invoke(p.target, args); }
                catch (TargetInvocationException e) { StandIn.Host.ExceptionHandler(e.InnerException); }
            }
        }

        internal UnityEventBase CloneFor(Dictionary<object, object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (var p in persistent)
                copy.persistent.Add(new Persistent { target = map.TryGetValue(p.target, out var t) ? (Object)t : p.target, method = p.method, args = p.args });
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new();
        /// <summary>
        /// Unity's UnityEvent also has RemoveListener. This stub can only add runtime listeners or
        /// clear them all.
        /// </summary>
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke()
        {
            InvokePersistent(Array.Empty<object>());
            foreach (var c in calls.ToArray()) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Unity's UnityEvent&lt;T0&gt; can also remove listeners, including RemoveAllListeners
        /// from UnityEventBase. Here, as in the two-argument event, listeners can only be added.
        /// </summary>
        readonly List<UnityAction<T0>> calls = new();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 a)
        {
            InvokePersistent(new object[] { a });
            foreach (var c in calls.ToArray()) c(a);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        readonly List<UnityAction<T0, T1>> calls = new();
        public void AddListener(UnityAction<T0, T1> call) => calls.Add(call);
        public void Invoke(T0 a, T1 b)
        {
            InvokePersistent(new object[] { a, b });
            foreach (var c in calls.ToArray()) c(a, b);
        }
    }
}
