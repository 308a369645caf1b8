// Stand-in for UnityEngine 2D physics components (Collider2D, CircleCollider2D, Rigidbody2D, Collision2D): no simulation;
// a collider only knows its world bounds (a unit box, or the circle) from its transform chain and offset.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField]
        private Vector2 m_Offset;

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        protected virtual Vector2 LocalSize
        {
            get { return new Vector2(1f, 1f); }
        }

        /// <summary>
        /// Every collider other than the circle is a unit box here, and rotation is ignored. Unity
        /// reports the bounds of the collider's actual shape.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                float sx = 1f;
                float sy = 1f;
                for (var t = transform; t != null; t = t.parent)
                {
                    sx *= t.localScale.x;
                    sy *= t.localScale.y;
                }
                sx = Mathf.Abs(sx);
                sy = Mathf.Abs(sy);
                var size = LocalSize;
                var position = transform.position;
                var center = new Vector3(position.x + m_Offset.x * sx, position.y + m_Offset.y * sy, position.z);
                return new Bounds(center, new Vector3(size.x * sx, size.y * sy, 0f));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField]
        private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        protected override Vector2 LocalSize
        {
            get { return new Vector2(m_Radius * 2f, m_Radius * 2f); }
        }
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collision2D
    {
    }
}
