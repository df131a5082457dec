// Stand-in for the Unity engine (not Unity itself): event system, pointer event data and handler interfaces. No input module:
// the host calls a handler's OnPointerDown/OnPointerUp/... itself.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components; a MonoBehaviour, as in Unity.</summary>
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        /// <summary>The last enabled event system, while it is still in the scene.</summary>
        public static EventSystem current
        {
            get => _current != null && _current.isActiveAndEnabled && System.Linq.Enumerable.Contains(Engine.AllObjects(), _current.gameObject) ? _current : null;
            set => _current = value;
        }
        public GameObject firstSelectedGameObject;
        public GameObject currentSelectedGameObject { get; private set; }
        public bool sendNavigationEvents = true;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => currentSelectedGameObject = selected;
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
        void OnEnable() { current = this; if (currentSelectedGameObject == null) currentSelectedGameObject = firstSelectedGameObject; }
        void OnDisable() { if (_current == this) _current = null; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = null; selectedObject = eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
        public object currentInputModule;
        public GameObject selectedObject;
        public bool used { get; private set; }
        public void Use() => used = true;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId, clickCount;
        public Vector2 position, pressPosition, delta;
        public InputButton button;
        public GameObject pointerEnter, pointerPress, pointerDrag;
        public float clickTime;
        public bool eligibleForClick, dragging;
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
