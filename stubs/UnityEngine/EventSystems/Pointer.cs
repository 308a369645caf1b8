// Stand-in helper (not Unity API) for the host and tests: delivers a finger press to a GameObject as Unity's event system
// and mouse messages would, through frames of the engine: pointer handler interfaces (EventTrigger, Button included),
// OnMouseDown/OnMouseDrag/OnMouseUp(AsButton) for collider objects, and Input's mouse state.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class Pointer
    {
        private const int DragSteps = 5;

        public static void Tap(GameObject target)
        {
            Hold(target, 0f);
        }

        // Presses, keeps the finger down for the given seconds of frames (at least one frame), then releases.
        public static void Hold(GameObject target, float seconds)
        {
            var data = Press(target);
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Engine.FrameSeconds - 1e-4));
            for (int i = 0; i < frames; i++)
            {
                if (i > 0)
                {
                    MouseMessage(target, "OnMouseDrag");
                }
                Engine.RunFrame();
            }
            InputState.SetMouse(data.position, false);
            if (ReachesUI(target))
            {
                Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
                var click = GetEventHandler<IPointerClickHandler>(target);
                if (click != null && click == data.pointerPress)
                {
                    data.clickCount = 1;
                    Execute<IPointerClickHandler>(click, h => h.OnPointerClick(data));
                }
                ExecuteUp<IPointerExitHandler>(target, h => h.OnPointerExit(data));
            }
            MouseMessage(target, "OnMouseUp");
            MouseMessage(target, "OnMouseUpAsButton");
            Engine.RunFrame();
        }

        // Presses on from, moves over a few frames to the position of to, and releases there (mouse messages first, as Unity
        // sends them before its event system's update).
        public static void Drag(GameObject from, GameObject to)
        {
            var data = Press(from);
            Engine.RunFrame();
            Vector2 start = data.position;
            Vector2 end = ScreenPosition(to);
            bool fromUI = ReachesUI(from);
            data.pointerDrag = fromUI ? GetEventHandler<IDragHandler>(from) : null;
            for (int i = 1; i <= DragSteps; i++)
            {
                var position = Vector2.Lerp(start, end, (float)i / DragSteps);
                data.delta = position - data.position;
                data.position = position;
                InputState.SetMouse(position, true);
                // Begin-drag is sent on the first move step, however short it is, while Unity
                // waits until the pointer has moved past the event system's drag threshold.
                if (i == 1 && data.pointerDrag != null)
                {
                    data.dragging = true;
                    Execute<IBeginDragHandler>(data.pointerDrag, h => h.OnBeginDrag(data));
                }
                if (i == DragSteps && to != from)
                {
                    if (fromUI)
                    {
                        ExecuteUp<IPointerExitHandler>(from, h => h.OnPointerExit(data));
                    }
                    data.pointerEnter = to;
                    if (ReachesUI(to))
                    {
                        ExecuteUp<IPointerEnterHandler>(to, h => h.OnPointerEnter(data));
                    }
                }
                if (data.dragging)
                {
                    Execute<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
                }
                MouseMessage(from, "OnMouseDrag");
                Engine.RunFrame();
            }
            InputState.SetMouse(end, false);
            MouseMessage(from, "OnMouseUp");
            if (fromUI)
            {
                Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            }
            if (data.dragging)
            {
                if (ReachesUI(to))
                {
                    Execute<IDropHandler>(GetEventHandler<IDropHandler>(to), h => h.OnDrop(data));
                }
                Execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
                data.dragging = false;
            }
            if (ReachesUI(to))
            {
                ExecuteUp<IPointerExitHandler>(to, h => h.OnPointerExit(data));
            }
            if (to == from)
            {
                MouseMessage(from, "OnMouseUpAsButton");
            }
            Engine.RunFrame();
        }

        private static PointerEventData Press(GameObject target)
        {
            Vector2 screen = ScreenPosition(target);
            var data = new PointerEventData { position = screen, pressPosition = screen };
            InputState.SetMouse(screen, true);
            if (ReachesUI(target))
            {
                data.pointerEnter = target;
                ExecuteUp<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
                var down = GetEventHandler<IPointerDownHandler>(target);
                Execute<IPointerDownHandler>(down, h => h.OnPointerDown(data));
                data.pointerPress = down ?? GetEventHandler<IPointerClickHandler>(target);
            }
            MouseMessage(target, "OnMouseDown");
            return data;
        }

        // UI events reach an object unless the nearest GraphicRaycaster above it is disabled (the game blocks input so).
        private static bool ReachesUI(GameObject target)
        {
            // Unity finds the receiver by raycasting from the pointer to the topmost graphic. Here
            // the given object is used as it is, and only the nearest GraphicRaycaster's enabled
            // flag is checked, so graphics covering it or a false raycastTarget do not stop the
            // events.
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            var raycaster = target.transform.GetComponentInParent<GraphicRaycaster>();
            return raycaster == null || raycaster.enabled;
        }

        private static void MouseMessage(GameObject target, string message)
        {
            // No physics raycast picks the object, unlike Unity's mouse messages: any enabled
            // Collider2D on the given object is enough, even if another collider lies in front of
            // it.
            var collider = target != null ? target.GetComponent<Collider2D>() : null;
            if (collider != null && collider.enabled && target.activeInHierarchy)
            {
                target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            }
        }

        // The object's screen position through the camera that shows it, or its plain world x/y where there is no camera.
        private static Vector2 ScreenPosition(GameObject target)
        {
            var world = target.transform.position;
            Camera chosen = EventCamera(target);
            return chosen != null ? (Vector2)chosen.WorldToScreenPoint(world) : new Vector2(world.x, world.y);
        }

        // The camera that shows the object: its canvas camera, else an enabled camera that has it inside its viewport rect.
        internal static Camera EventCamera(GameObject target)
        {
            var world = target.transform.position;
            var canvas = target.transform.GetComponentInParent<Canvas>();
            if (canvas != null && canvas.worldCamera != null)
            {
                return canvas.worldCamera;
            }
            Camera chosen = null;
            foreach (var camera in Object.FindObjectsOfType<Camera>())
            {
                if (!camera.isActiveAndEnabled)
                {
                    continue;
                }
                Vector3 screen = camera.WorldToScreenPoint(world);
                Rect view = camera.rect;
                bool inView = screen.x >= view.x * Screen.width && screen.x <= (view.x + view.width) * Screen.width
                    && screen.y >= view.y * Screen.height && screen.y <= (view.y + view.height) * Screen.height;
                if (chosen == null || inView)
                {
                    chosen = camera;
                }
                if (inView)
                {
                    break;
                }
            }
            return chosen;
        }

        private static GameObject GetEventHandler<T>(GameObject target) where T : class, IEventSystemHandler
        {
            for (var t = target != null ? target.transform : null; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static List<T> Handlers<T>(GameObject target) where T : class, IEventSystemHandler
        {
            var result = new List<T>();
            foreach (var component in target.GetComponents<Component>())
            {
                var handler = component as T;
                var behaviour = component as Behaviour;
                if (handler != null && (behaviour == null || behaviour.isActiveAndEnabled))
                {
                    result.Add(handler);
                }
            }
            return result;
        }

        // Enter and exit reach the object and each of its parents, as Unity's event system sends them.
        private static void ExecuteUp<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
        {
            for (var t = target != null ? target.transform : null; t != null; t = t.parent)
            {
                Execute(t.gameObject, call);
            }
        }

        private static void Execute<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            foreach (var handler in Handlers<T>(target))
            {
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
