// Stand-in for UnityEngine asset types (Material, Sprite, Texture, Texture2D, Font, AudioClip, Motion, AnimationClip,
// RuntimeAnimatorController): blank assets that keep the values set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, object> properties = new Dictionary<string, object>();
        [NonSerialized]
        internal Renderer Owner;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        public void SetFloat(string name, float value)
        {
            properties[name] = value;
        }

        public float GetFloat(string name)
        {
            object value;
            return properties.TryGetValue(name, out value) ? (float)value : 0f;
        }

        public void SetColor(string name, Color value)
        {
            properties[name] = value;
        }

        public Color GetColor(string name)
        {
            object value;
            return properties.TryGetValue(name, out value) ? (Color)value : new Color(0f, 0f, 0f, 0f);
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        [SerializeField]
        private Vector2 m_Size = new Vector2(1f, 1f);

        internal Vector2 Size
        {
            get { return m_Size; }
        }

        /// <summary>
        /// Centred on the origin with the stored size; Unity derives sprite bounds from the texture
        /// rect, pixels per unit and pivot.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(m_Size.x, m_Size.y, 0f)); }
        }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
        [SerializeField]
        private float m_Length = 1f;

        public float length
        {
            get { return m_Length; }
        }
    }

    public class Motion : Object
    {
    }

    public class AnimationClip : Motion
    {
        [SerializeField]
        private float m_Length = 1f;
        [SerializeField]
        private Animator.StateEvent[] m_Events = new Animator.StateEvent[0];

        public float length
        {
            get { return m_Length; }
        }

        internal Animator.StateEvent[] events
        {
            get { return m_Events; }
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }
}
