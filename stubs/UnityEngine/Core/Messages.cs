// Stand-in helper (not Unity API): finds Unity message methods by name (any access level, cached per type) and calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_Cache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_Cache[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        if (found == null || m.GetParameters().Length < found.GetParameters().Length)
                        {
                            found = m;
                        }
                    }
                }
            }
            byName[name] = found;
            return found;
        }

        // Calls the message on one object; returns whether it has a receiver. Exceptions are logged, as Unity does.
        internal static bool Call(object target, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args[0] = hasArg && arg != null ? arg : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
            }
            try
            {
                object result = m.Invoke(target, args);
                var routine = result as IEnumerator;
                var mb = target as MonoBehaviour;
                if (routine != null && mb != null && mb.gameObject.activeInHierarchy)
                {
                    Scheduler.Start(mb, routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal static bool SendTo(GameObject go, string name, object arg, bool hasArg)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour && !c.m_Destroyed)
                {
                    received |= Call(c, name, arg, hasArg);
                }
            }
            return received;
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            if (!SendTo(go, name, arg, hasArg) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void SendUpwards(GameObject go, string name, object arg, bool hasArg)
        {
            bool received = false;
            for (Transform t = go.transform; t != null; t = t.m_Parent)
            {
                received |= SendTo(t.m_GameObject, name, arg, hasArg);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        internal static void Broadcast(GameObject go, string name, SendMessageOptions options)
        {
            bool received = BroadcastTo(go, name);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + name + " has no receiver!");
            }
        }

        private static bool BroadcastTo(GameObject go, string name)
        {
            bool received = SendTo(go, name, null, false);
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                received |= BroadcastTo(child.m_GameObject, name);
            }
            return received;
        }
    }
}
