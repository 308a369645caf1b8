// Stand-in for UnityEngine.EventSystems BaseEventData and PointerEventData: plain state filled by StandIn.Pointer.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    /// <summary>
    /// Built here with no arguments, while Unity's PointerEventData constructor takes the
    /// EventSystem.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public enum FramePressState
        {
            Pressed,
            Released,
            PressedAndReleased,
            NotChanged
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public int clickCount { get; set; }
        public bool dragging { get; set; }
    }
}
