// Stand-in for UnityEngine.Object: name, fake null for destroyed objects, Instantiate, Destroy, FindObjectsOfType.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextId;
        internal readonly int m_InstanceId = ++s_NextId;
        internal bool m_Destroyed;
        private string m_Name = "";

        public string name
        {
            get
            {
                var c = this as Component;
                return c != null ? (c.m_GameObject != null ? c.m_GameObject.name : "") : m_Name;
            }
            set
            {
                var c = this as Component;
                if (c != null && c.m_GameObject != null)
                {
                    c.m_GameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object o)
        {
            var other = o as Object;
            if (other == null && o != null && !(o is Object))
            {
                return false;
            }
            return this == other;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            return (T)Cloner.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.ScheduleDestroy(obj);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])Engine.FindObjectsOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.FindObjectsOfType(type);
        }
    }
}
