/*
 * Tells a tap from a hold: pointer-down stores the unscaled start time, Update fires the long
 * press once during the hold, and pointer-up fires the release event after a long press or
 * otherwise the click, if clicks are enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A press held past durationThreshold (unscaled seconds) fires onLongPress, and onLongReleash on
/// release; a shorter press fires onClick when clickEnable.
/// </summary>
public class LongPressOrClickEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float durationThreshold = 0.5f;
    public UnityEvent onClick = new UnityEvent();
    public UnityEvent onLongPress = new UnityEvent();
    public UnityEvent onLongReleash = new UnityEvent();
    public bool clickEnable;

    bool isPointerDown;
    bool longPressTriggered;
    float timePressStarted;

    void Update()
    {
        // The wait must strictly exceed the threshold, and longPressTriggered makes this fire at
        // most once per press; unscaled time keeps it running while timeScale is 0.
        if (isPointerDown && !longPressTriggered && Time.unscaledTime - timePressStarted > durationThreshold)
        {
            longPressTriggered = true;
            onLongPress.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
        longPressTriggered = false;
        timePressStarted = Time.unscaledTime;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A pointer-up with no pointer-down since the last release does nothing.
        if (!isPointerDown)
        {
            return;
        }
        isPointerDown = false;
        if (longPressTriggered)
        {
            onLongReleash.Invoke();
        }
        else if (clickEnable)
        {
            onClick.Invoke();
        }
    }
}
