// Stand-in for UnityEngine renderers (Renderer, SpriteRenderer, MeshRenderer, ParticleSystemRenderer, TextMesh, LensFlare):
// they keep their drawing state; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Material m_Material;
        [SerializeField]
        private int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        // As in Unity, reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.Owner != this)
                {
                    m_Material = m_Material != null ? new Material(m_Material) : new Material();
                    m_Material.Owner = this;
                }
                return m_Material;
            }
            set { sharedMaterial = value; }
        }

        /// <summary>
        /// A zero-size box at the transform position, and SpriteRenderer does not override it.
        /// Unity's renderer bounds enclose the drawn geometry in world space.
        /// </summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private Color m_Color = Color.white;
        [SerializeField]
        private Vector2 m_Size = new Vector2(1f, 1f);

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
        [SerializeField]
        private Vector3 m_Size = Vector3.one;

        /// <summary>
        /// A box of the stored size at the position, ignoring rotation and scale.
        /// </summary>
        public override Bounds bounds
        {
            get { return new Bounds(transform.position, m_Size); }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public float characterSize { get; set; } = 1f;

        public override string ToString()
        {
            return "TextMesh \"" + text + "\"";
        }
    }

    public class LensFlare : Behaviour
    {
    }
}
