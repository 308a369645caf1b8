// Stand-in for UnityEngine.UI layout, effect and canvas helpers (LayoutGroup family, ContentSizeFitter, LayoutElement,
// Shadow/Outline, CanvasScaler, GraphicRaycaster): settings only, no layout pass.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutGroup : UIBehaviour
    {
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField]
        private float m_Spacing;

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize
        }

        [SerializeField]
        private FitMode m_HorizontalFit;

        public FitMode horizontalFit
        {
            get { return m_HorizontalFit; }
            set { m_HorizontalFit = value; }
        }
    }

    public class LayoutElement : UIBehaviour
    {
    }

    public class BaseMeshEffect : UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor
        {
            get { return m_EffectColor; }
            set { m_EffectColor = value; }
        }
    }

    public class Outline : Shadow
    {
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField]
        private float m_MatchWidthOrHeight;

        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
