// Stand-in for Unity's message dispatch: finds script methods by name through reflection (cached per type).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // Methods of that name declared on the type or its bases (script classes only), most derived first.
        internal static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            lock (s_Cache)
            {
                if (!s_Cache.TryGetValue(type, out byName))
                {
                    byName = new Dictionary<string, MethodInfo[]>();
                    s_Cache[type] = byName;
                }
                MethodInfo[] found;
                if (byName.TryGetValue(name, out found)) return found;
                var list = new List<MethodInfo>();
                var seen = new HashSet<string>();
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(Flags))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition) continue;
                        var ps = m.GetParameters();
                        if (ps.Length > 1) continue;
                        // An override or hiding member seen earlier wins over the base one.
                        string key = ps.Length == 0 ? "" : ps[0].ParameterType.FullName;
                        if (!seen.Add(key)) continue;
                        list.Add(m);
                    }
                }
                found = list.ToArray();
                byName[name] = found;
                return found;
            }
        }

        internal static MethodInfo FindNoArgs(Type type, string name)
        {
            foreach (var m in Find(type, name))
                if (m.GetParameters().Length == 0) return m;
            return null;
        }

        static MethodInfo Pick(MethodInfo[] methods, object value)
        {
            MethodInfo noArgs = null;
            foreach (var m in methods)
            {
                var ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    var pt = ps[0].ParameterType;
                    if (value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value))
                        return m;
                }
                else if (noArgs == null) noArgs = m;
            }
            return noArgs;
        }

        internal static object Invoke(object target, MethodInfo m, object value)
        {
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // Calls a lifecycle message (Awake, OnEnable...) if the script declares it.
        internal static object CallLifecycle(MonoBehaviour mb, string name)
        {
            var m = FindNoArgs(mb.GetType(), name);
            if (m == null) return null;
            return Invoke(mb, m, null);
        }

        internal static Action MakeAction(MonoBehaviour mb, string name)
        {
            var m = FindNoArgs(mb.GetType(), name);
            if (m == null) return null;
            if (m.ReturnType == typeof(void))
                return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
            return () => m.Invoke(mb, null);
        }

        // Calls the named method on one component; true if it has such a method.
        internal static bool CallOn(MonoBehaviour mb, string name, object value)
        {
            var m = Pick(Find(mb.GetType(), name), value);
            if (m == null) return false;
            Invoke(mb, m, value);
            return true;
        }

        static bool SendTo(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                if (CallOn(mb, name, value)) received = true;
            }
            return received;
        }

        static void NoReceiver(GameObject go, string name, SendMessageOptions options)
        {
            if (options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            if (!SendTo(go, name, value)) NoReceiver(go, name, options);
        }

        internal static void SendUpwards(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = go.transform; (object)t != null; t = t.m_Parent)
                if (SendTo(t.gameObject, name, value)) received = true;
            if (!received) NoReceiver(go, name, options);
        }

        internal static void Broadcast(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var t in go.transform.Subtree())
                if (SendTo(t.gameObject, name, value)) received = true;
            if (!received) NoReceiver(go, name, options);
        }
    }
}
