/*
 * Turns pointer drags on this panel into camera orbits around the target. Horizontal drag spins
 * cameraBaseObject about the world up axis, and vertical drag tilts it about its own right axis,
 * pivoting on a point slightly above the target. lastPosition is reset on press and after each
 * drag, so every step uses only the latest delta.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeViewPanel : MonoBehaviour {
    public Transform target;
    public GameObject cameraBaseObject;
    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(gameObject).onDown = ViewPanelDown;
        EventTriggerListener.Get(gameObject).onUp = ViewPanelUp;
        EventTriggerListener.Get(gameObject).onDrag = ViewPanelDrag;
    }
    public void SetTarget(Transform go) {
        target = go;
    }

    private Vector2 lastPosition;
    void ViewPanelDown(GameObject go, PointerEventData eventData) {
        lastPosition = eventData.position;
    }

    void ViewPanelUp(GameObject go, PointerEventData eventData) {

    }
    void ViewPanelDrag(GameObject go, PointerEventData eventData) {

        Vector3 v3 = target.position+new Vector3(0,0.375f,0);
        Vector2 pos = eventData.position;
        float x = pos.x - lastPosition.x;
        float y = pos.y - lastPosition.y;
        // Each step is capped at 60 pixels and divided by 5, so it turns at most 12 degrees.
        if (x > 60) {
            x = 60;
        }
        if (x < -60) {
            x = -60;
        }
        cameraBaseObject.transform.RotateAround(v3, Vector3.up, x / 5);
        // Above height 35.5 negative vertical deltas are dropped, and below 30.5 positive ones
        // are, which bounds the tilt by camera height.
        if (cameraBaseObject.transform.position.y > 35.5f&&y<0) {
            y = 0;
        }
        if (cameraBaseObject.transform.position.y < 30.5f && y > 0) {
            y = 0;
        }
        if (y > 60) {
            y = 60;
        }
        if (y < -60) {
            y = -60;
        }
        cameraBaseObject.transform.RotateAround(v3,cameraBaseObject.transform.right,-y/5);
        lastPosition = pos;
    }
}
