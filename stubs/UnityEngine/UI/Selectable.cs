// Stand-in for UnityEngine.UI controls (ColorBlock, Selectable, Button, Slider): they hold state and raise their events
// when StandIn.Pointer (or the game) clicks or sets them.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        [SerializeField]
        private Color m_NormalColor;
        [SerializeField]
        private Color m_DisabledColor;

        public Color normalColor
        {
            get { return m_NormalColor; }
            set { m_NormalColor = value; }
        }

        public Color disabledColor
        {
            get { return m_DisabledColor; }
            set { m_DisabledColor = value; }
        }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    m_NormalColor = Color.white,
                    m_DisabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f)
                };
            }
        }
    }

    // Takes the press and hover of its object, as Unity's does, so that a click goes to the control pressed.
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        [SerializeField]
        private bool m_Interactable = true;
        private Graphic targetGraphic;

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // As a control made in the editor, the target graphic is the object's own Graphic (an Image if there is none).
        public Image image
        {
            get
            {
                // Unity's image returns the assigned target graphic as an Image and can be null.
                // This stub falls back to the object's own Graphic and adds an Image when there is
                // none.
                if (targetGraphic == null)
                {
                    targetGraphic = GetComponent<Graphic>();
                }
                if (targetGraphic == null)
                {
                    targetGraphic = gameObject.AddComponent<Image>();
                }
                return targetGraphic as Image;
            }
        }

        public bool IsInteractable()
        {
            // Ignores CanvasGroup interactable flags, which Unity's IsInteractable also checks.
            return m_Interactable;
        }

        // Nothing is drawn, so pressing and hovering change no look; taking them still routes the click here.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }

        public override string ToString()
        {
            return IsActive() && IsInteractable() ? "Button interactable" : "Button not interactable";
        }
    }

    // A press or a drag sets the value from the pointer's place along the slider's own rect (left to right).
    public class Slider : Selectable, IDragHandler
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private RectTransform m_FillRect;
        [SerializeField]
        private float m_MinValue;
        [SerializeField]
        private float m_MaxValue = 1f;
        [SerializeField]
        private bool m_WholeNumbers;
        [SerializeField]
        protected float m_Value;
        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public RectTransform fillRect
        {
            get { return m_FillRect; }
            set { m_FillRect = value; }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float next = Mathf.Clamp(value, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
                if (m_WholeNumbers)
                {
                    next = Mathf.Round(next);
                }
                if (next == m_Value)
                {
                    return;
                }
                // Unlike Unity, no fill rect or handle is moved when the value changes; only the
                // event is raised.
                m_Value = next;
                m_OnValueChanged.Invoke(next);
            }
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            UpdateDrag(eventData);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            UpdateDrag(eventData);
        }

        private void UpdateDrag(PointerEventData eventData)
        {
            // Unity measures along the handle or fill container rect, honours the slider's
            // direction and keeps the offset of a press on the handle. Here the slider's own rect
            // is used, left to right.
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            Camera camera = Pointer.EventCamera(gameObject);
            Vector3 world = camera != null ? camera.ScreenToWorldPoint(eventData.position) : (Vector3)eventData.position;
            Rect rect = ((RectTransform)transform).rect;
            value = Mathf.Lerp(m_MinValue, m_MaxValue, (transform.ToLocal(world).x - rect.x) / rect.width);
        }

        public override string ToString()
        {
            return "Slider " + m_Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
