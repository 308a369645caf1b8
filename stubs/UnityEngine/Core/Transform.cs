// Stand-in for UnityEngine.Transform: hierarchy, local/world position, rotation and scale through the parent chain.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.ToWorld(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : QMath.Mul(m_Parent.rotation, m_LocalRotation); }
            set { m_LocalRotation = m_Parent == null ? value : QMath.Mul(QMath.Inverse(m_Parent.rotation), value); }
        }

        internal Vector3 LossyScale
        {
            get
            {
                Vector3 s = m_LocalScale;
                return m_Parent == null ? s : QMath.Scale(m_Parent.LossyScale, s);
            }
        }

        internal Vector3 ToWorld(Vector3 local)
        {
            Vector3 p = m_LocalPosition + QMath.Rotate(m_LocalRotation, QMath.Scale(m_LocalScale, local));
            return m_Parent == null ? p : m_Parent.ToWorld(p);
        }

        internal Vector3 ToLocal(Vector3 world)
        {
            Vector3 p = m_Parent == null ? world : m_Parent.ToLocal(world);
            return QMath.Unscale(m_LocalScale, QMath.Rotate(QMath.Inverse(m_LocalRotation), p - m_LocalPosition));
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent)
            {
                return;
            }
            for (Transform a = p; a != null; a = a.m_Parent)
            {
                if (a == this)
                {
                    return;
                }
            }
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = LossyScale;
            Engine.ChangeActivation(m_GameObject, () =>
            {
                if (m_Parent != null)
                {
                    m_Parent.m_Children.Remove(this);
                }
                m_Parent = p;
                if (p != null)
                {
                    p.m_Children.Add(this);
                    Engine.MoveToScene(m_GameObject, p.m_GameObject.m_Scene);
                }
            });
            if (worldPositionStays)
            {
                m_LocalScale = p == null ? scale : QMath.Unscale(p.LossyScale, scale);
                rotation = rot;
                position = pos;
            }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, while
            // Unity throws a UnityException for a child out of bounds.
            return m_Children[index];
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.m_Children)
                {
                    if (c.m_GameObject.name == part)
                    {
                        found = c;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                t = found;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, while Unity reorders it among its scene's
            // root objects.
            if (m_Parent == null)
            {
                return;
            }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_LocalRotation = QMath.Mul(m_LocalRotation, QMath.Euler(xAngle, yAngle, zAngle));
        }

        internal virtual void CopyStateFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
        }

        // Swaps this transform for t on the same object (a UI component turns Transform into RectTransform).
        internal void ReplaceWith(Transform t)
        {
            GameObject go = m_GameObject;
            t.CopyStateFrom(this);
            t.m_Parent = m_Parent;
            t.m_Children = m_Children;
            if (m_Parent != null)
            {
                m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
            }
            foreach (Transform c in m_Children)
            {
                c.m_Parent = t;
            }
            go.m_Components.Remove(this);
            go.AttachComponent(t);
            t.m_Awoken = m_Awoken;
            m_Destroyed = true;
        }
    }
}
