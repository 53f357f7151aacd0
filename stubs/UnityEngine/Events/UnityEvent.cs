// Stand-in for the Unity engine: UnityAction delegates and UnityEvent with runtime listeners and persistent
// listeners (scene data: target + public method name, optional fixed argument; Instantiate remaps the target).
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
        internal sealed class Persistent { public Object target; public string method; public object argument; public bool hasArgument; }
        internal List<Persistent> m_Persistent = new List<Persistent>();

        /// <summary>Scene data: call target's public method by name on Invoke (with the event's arguments when it takes them).</summary>
        public void AddPersistentListener(Object target, string methodName) => m_Persistent.Add(new Persistent { target = target, method = methodName });
        /// <summary>Scene data: call target's public one-parameter method with a fixed argument.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument) => m_Persistent.Add(new Persistent { target = target, method = methodName, argument = argument, hasArgument = true });

        protected void InvokePersistent(object[] eventArgs)
        {
            foreach (Persistent p in m_Persistent.ToArray())
            {
                if (!Object.Alive(p.target)) continue;
                object[] args = p.hasArgument ? new[] { p.argument } : eventArgs;
                MethodInfo m = Find(p.target.GetType(), p.method, args);
                if (m == null && !p.hasArgument) { args = new object[0]; m = Find(p.target.GetType(), p.method, args); }
                if (m == null) { Debug.LogError("Persistent listener: no public method " + p.target.GetType().Name + "." + p.method); continue; }
                ParameterInfo[] ps = m.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                    if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i]) && args[i] is IConvertible)
                        args[i] = Convert.ChangeType(args[i], ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                EngineLoop.SafeInvoke(m, p.target, args);
            }
        }
        /// <summary>
        /// Takes the first public instance method with this name and as many parameters as there
        /// are arguments, ignoring parameter types, unlike Unity, which resolves a persistent
        /// listener by the argument types stored with it.
        /// </summary>
        static MethodInfo Find(Type t, string name, object[] args)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public))
                if (m.Name == name && m.GetParameters().Length == args.Length) return m;
            return null;
        }
        protected static void Run(Delegate d, params object[] args)
        {
            try { d.DynamicInvoke(args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        /// <summary>Copy for Instantiate: persistent listeners only, targets remapped into the clone.</summary>
        internal UnityEventBase CloneFor(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Persistent p in m_Persistent)
                copy.m_Persistent.Add(new Persistent { target = remap(p.target), method = p.method, argument = p.argument is Object o ? remap(o) : p.argument, hasArgument = p.hasArgument });
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        /// <summary>Removes the runtime listeners; persistent ones stay, like the engine.</summary>
        public void RemoveAllListeners() => m_Calls.Clear();
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction a in m_Calls.ToArray()) Run(a);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> a in m_Calls.ToArray()) Run(a, arg0);
        }
    }
}
