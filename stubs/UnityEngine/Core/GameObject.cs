// Stand-in for UnityEngine.GameObject: components, active state, lookup and messages over the hierarchy.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_Suspended;
        internal int m_Scene;

        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            AttachComponent(new Transform());
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        /// <summary>
        /// Any string is kept here, while Unity's setter throws for a tag that is not defined in
        /// the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Suspended || m_IsAsset || m_Destroyed)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        // Active by own flags only, as lookups on prefab assets and scenes under construction see it.
        internal bool ActiveInTree
        {
            get
            {
                Transform p = m_Transform.m_Parent;
                return m_ActiveSelf && (p == null || p.m_GameObject.ActiveInTree);
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf)
            {
                return;
            }
            Engine.ChangeActivation(this, () => m_ActiveSelf = value);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            if (NeedsRectTransform(componentType) && !(m_Transform is RectTransform))
            {
                m_Transform.ReplaceWith(new RectTransform());
            }
            if (componentType == typeof(RectTransform))
            {
                return m_Transform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            if (activeInHierarchy)
            {
                Engine.Activate(c);
            }
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            var t = c as Transform;
            if (t != null)
            {
                m_Transform = t;
                m_Components.Insert(0, t);
                return;
            }
            m_Components.Add(c);
            Engine.RegisterComponent(c);
        }

        private static bool NeedsRectTransform(Type t)
        {
            if (t == typeof(RectTransform))
            {
                return true;
            }
            for (Type b = t; b != null; b = b.BaseType)
            {
                // Every type deriving from UIBehaviour gets a RectTransform here. Unity swaps only
                // for components that require one, so an EventSystem keeps a plain Transform
                // there.
                if (b.FullName == "UnityEngine.EventSystems.UIBehaviour" || b.FullName == "UnityEngine.Canvas")
                {
                    return true;
                }
            }
            foreach (RequireComponent req in t.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 == typeof(RectTransform))
                {
                    return true;
                }
            }
            return false;
        }

        internal Component GetComponent(Type t)
        {
            foreach (Component c in m_Components)
            {
                if (t.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            Collect(this, list, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list, true, false);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, true, includeInactive);
            return list.ToArray();
        }

        internal T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (t.m_GameObject.ActiveInTree)
                {
                    T c = t.m_GameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        // As Unity: the object asked is always searched, includeInactive decides which children are.
        private static void Collect<T>(GameObject go, List<T> list, bool children, bool includeInactive)
        {
            foreach (Component c in go.m_Components)
            {
                if (c is T && !c.m_Destroyed)
                {
                    list.Add((T)(object)c);
                }
            }
            if (children)
            {
                foreach (Transform child in go.m_Transform.m_Children.ToArray())
                {
                    if (includeInactive || child.m_GameObject.m_ActiveSelf)
                    {
                        Collect(child.m_GameObject, list, true, includeInactive);
                    }
                }
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.FindByName(name);
        }

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, null, false, options);
        }

        public void SendMessageUpwards(string methodName)
        {
            Messages.SendUpwards(this, methodName, null, false);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            Messages.SendUpwards(this, methodName, value, true);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Messages.Broadcast(this, methodName, options);
        }
    }
}
