// Stand-in for Unity's UnityEngine.EventSystems: the pointer handler interfaces, PointerEventData, UIBehaviour,
// and PointerHost, the stand-in's own way for the host (and tests) to point at one object as a touch would:
// each call sends the event to the handler components of that object.
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData.InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public enum InputButton
        {
            Left,
            Right,
            Middle,
        }
    }

    // Pointer input for the host and tests. An event reaches an object as Unity's raycast would: the object is
    // active in the hierarchy, no enabled CanvasGroup on it or above it has blocksRaycasts off, and, when it or its
    // children hold UI graphics, one of those (active, enabled) is a raycast target. It then goes to every
    // active and enabled component of the object that implements the handler. Each call returns whether the
    // event reached the object. Down, Up and Click happen where the object stands on screen; the drag
    // calls at the given screen position, with the press where the object stands.
    public static class PointerHost
    {
        public static bool Down(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
            => Send<IPointerDownHandler>(go, button, null, (h, e) => h.OnPointerDown(e));

        public static bool Up(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
            => Send<IPointerUpHandler>(go, button, null, (h, e) => h.OnPointerUp(e));

        public static bool Click(GameObject go, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
            => Send<IPointerClickHandler>(go, button, null, (h, e) => h.OnPointerClick(e));

        public static bool BeginDrag(GameObject go, Vector2 position)
            => Send<IBeginDragHandler>(go, PointerEventData.InputButton.Left, position, (h, e) => h.OnBeginDrag(e));

        public static bool Drag(GameObject go, Vector2 position)
            => Send<IDragHandler>(go, PointerEventData.InputButton.Left, position, (h, e) => h.OnDrag(e));

        public static bool EndDrag(GameObject go, Vector2 position)
            => Send<IEndDragHandler>(go, PointerEventData.InputButton.Left, position, (h, e) => h.OnEndDrag(e));

        static bool Send<T>(GameObject go, PointerEventData.InputButton button, Vector2? position, Action<T, PointerEventData> call)
        {
            if (!Reaches(go)) return false;
            var pressPosition = ScreenPoint(go);
            var data = new PointerEventData
            {
                button = button,
                position = position ?? pressPosition,
                pressPosition = pressPosition,
            };
            foreach (var component in go.GetComponents<Component>())
                if (component is T handler && (!(component is Behaviour b) || b.enabled) && go.activeInHierarchy)
                    call(handler, data);
            return true;
        }

        static bool Reaches(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            if (go.GetComponentsInParent<CanvasGroup>().Any(g => g.enabled && !g.blocksRaycasts)) return false;
            var graphics = go.GetComponentsInChildren<UI.Graphic>(true);
            return graphics.Length == 0 || graphics.Any(g => g.raycastTarget && g.enabled && g.gameObject.activeInHierarchy);
        }

        // Where the object's position shows on the screen of Camera.main (the camera maps screen to world linearly).
        static Vector2 ScreenPoint(GameObject go)
        {
            Vector2 world = go.transform.position;
            var camera = Camera.main;
            if (camera == null) return world;
            Vector2 origin = camera.ScreenToWorldPoint(Vector3.zero);
            Vector2 unit = (Vector2)camera.ScreenToWorldPoint(new Vector3(1, 1, 0)) - origin;
            return new Vector2((world.x - origin.x) / unit.x, (world.y - origin.y) / unit.y);
        }
    }

    public class UIBehaviour : MonoBehaviour
    {
    }

}
