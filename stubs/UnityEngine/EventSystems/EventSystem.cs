// Stand-in for the Unity engine's event system (UnityEngine.EventSystems): play's hover, leave, click and rclick
// commands put the pointer over a UI object and send it these events.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public class EventSystem : Behaviour
    {
        static readonly EventSystem shared = new EventSystem();
        /// <summary>The UI object under the pointer, set by play.</summary>
        internal static GameObject pointerOver;
        public static EventSystem current => shared;
        public bool IsPointerOverGameObject() => pointerOver != null && pointerOver.activeInHierarchy;
    }
}
