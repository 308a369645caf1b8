// Stand-in for UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, Text): they keep what they would draw.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        private static Material defaultMaterial;

        [SerializeField]
        private Color m_Color = Color.white;
        [SerializeField]
        protected Material m_Material;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual Material material
        {
            get
            {
                if (m_Material != null)
                {
                    return m_Material;
                }
                if (defaultMaterial == null)
                {
                    defaultMaterial = new Material { name = "Default UI Material" };
                }
                return defaultMaterial;
            }
            set { m_Material = value; }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private int m_FillOrigin;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public int fillOrigin
        {
            get { return m_FillOrigin; }
            set { m_FillOrigin = value; }
        }

        // Native size of a sprite at Unity's default 100 pixels per unit.
        public override void SetNativeSize()
        {
            // Unity sizes by the sprite's rect and its pixels per unit against the canvas's
            // reference pixels per unit; this stub always assumes 100.
            var rect = transform as RectTransform;
            if (m_Sprite != null && rect != null)
            {
                rect.sizeDelta = m_Sprite.Size * 100f;
            }
        }

        public override string ToString()
        {
            // Gives the sprite name rather than Unity's usual object name and type.
            return "Image " + (m_Sprite != null ? m_Sprite.name : "(none)");
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string m_Text = "";
        [SerializeField]
        private Font m_Font;
        [SerializeField]
        private int m_FontSize = 14;
        [SerializeField]
        private FontStyle m_FontStyle;
        [SerializeField]
        private int m_ResizeTextMaxSize = 40;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public FontStyle fontStyle
        {
            get { return m_FontStyle; }
            set { m_FontStyle = value; }
        }

        public int resizeTextMaxSize
        {
            get { return m_ResizeTextMaxSize; }
            set { m_ResizeTextMaxSize = value; }
        }

        public override string ToString()
        {
            return "Text \"" + m_Text + "\"";
        }
    }
}
