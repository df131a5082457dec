// Stand-in for the Unity engine (not Unity itself): event system, pointer event data and handler interfaces. No input module:
// the host calls a handler's OnPointerDown/OnPointerUp itself.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components; a MonoBehaviour, as in Unity.</summary>
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        /// <summary>The last enabled event system, while it is still in the scene.</summary>
        public static EventSystem current
        {
            get => _current != null && _current.isActiveAndEnabled && System.Linq.Enumerable.Contains(Engine.AllObjects(), _current.gameObject) ? _current : null;
            set => _current = value;
        }
        void OnEnable() { current = this; }
        void OnDisable() { if (_current == this) _current = null; }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public GameObject pointerPress;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
