/*
 * Forwards pointer down, up and drag on this object to the delegates assigned to it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes pointer down, up and drag of its object to the assigned delegates.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

    [System.NonSerialized]
    public VoidDelegate onDown;
    [System.NonSerialized]
    public VoidDelegate onUp;
    [System.NonSerialized]
    public VoidDelegate onDrag;

    /// <summary>
    /// Reuses an existing listener, so repeated Get calls share one component, and assigning a
    /// delegate replaces the earlier one.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A delegate left unassigned makes the event a no-op.
        if (onDown != null) onDown(gameObject, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject, eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag(gameObject, eventData);
    }
}
