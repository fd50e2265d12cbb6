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

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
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

    public abstract class AbstractEventData
    {
        public bool used { get; private set; }
        public void Use() { used = true; }
        public void Reset() { used = false; }
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }

        public EventSystem currentInputModule { get; private set; }
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 scrollDelta { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public InputButton button { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
        public bool useDragThreshold { get; set; } = true;
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool IsPointerMoving() { return delta.sqrMagnitude > 0; }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem m_current;

        public static EventSystem current
        {
            get
            {
                if (m_current == null) m_current = FindObjectOfType<EventSystem>();
                return m_current;
            }
            set { m_current = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        public bool IsPointerOverGameObject() { return Engine.PointerHeld; }
        public bool IsPointerOverGameObject(int pointerId) { return Engine.PointerHeld; }
    }
}
