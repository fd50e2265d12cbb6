// Stand-in for Unity's UnityEngine.EventSystems: pointer handler interfaces, event data, EventSystem, UIBehaviour.
// Engine.Press/Move/Release/Click dispatch the events.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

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

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped here, while Unity's BaseEventData keeps a
        /// reference to it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem m_current;

        public static EventSystem current
        {
            get
            {
                // When nothing is cached, this stub searches the scene once with FindObjectOfType
                // and caches the result, while Unity hands back the EventSystem it tracks as
                // enabled and does no search.
                if (m_current == null) m_current = FindObjectOfType<EventSystem>();
                return m_current;
            }
            set { m_current = value; }
        }
    }
}
