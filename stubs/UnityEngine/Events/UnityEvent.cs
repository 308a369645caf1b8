// Stand-in for UnityEngine.Events (UnityEventBase, UnityEvent, UnityEvent<T0>, UnityAction): plain listener lists, and
// the listeners wired in the editor as scene data: m_PersistentCalls [{ "Target": "path:..", "Method": "Class.Method",
// "Argument": "path:.." }] calls that method of Target's component, with Argument (or its component) when it takes one.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();

        [Serializable]
        private class PersistentCall
        {
            public GameObject Target;
            public string Method = "";
            public GameObject Argument;
        }

        [SerializeField]
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        protected void InvokePersistent()
        {
            // Supports only methods with no parameter or one GameObject or component parameter.
            // Unity's persistent calls can also take int, float, string, bool and object
            // arguments.
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                string[] names = call.Method.Split('.');
                Component target = call.Target.m_Components.Find(c => c.GetType().Name == names[0]);
                MethodInfo method = target.GetType().GetMethod(names[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = null;
                if (parameters.Length == 1)
                {
                    Type type = parameters[0].ParameterType;
                    args = new object[] { type == typeof(GameObject) ? (object)call.Argument : call.Argument.GetComponent(type) };
                }
                method.Invoke(target, args);
            }
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        protected void Add(Delegate call)
        {
            if (call != null)
            {
                listeners.Add(call);
            }
        }

        protected void Remove(Delegate call)
        {
            // Drops only the first equal delegate, while Unity removes every runtime listener with
            // that target and method.
            listeners.Remove(call);
        }

        // Snapshot first: a listener may add or remove listeners while the event runs.
        protected Delegate[] Snapshot()
        {
            return listeners.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Remove(call);
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (var call in Snapshot())
            {
                ((UnityAction)call)();
            }
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            // Persistent calls are not run here, unlike Unity, where Invoke runs them before the
            // runtime listeners.
            foreach (var call in Snapshot())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
