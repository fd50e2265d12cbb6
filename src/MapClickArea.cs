/*
 * Moves a separate map camera when the minimap area is pressed. The press is converted to UI
 * coordinates from the bottom-left corner, and a hit inside a fixed box near the top-right
 * activates the camera and places it over the matching world point. The camera is switched off
 * again while the local character is moving.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class MapClickArea : MonoBehaviour
{
    public Camera mapClickAreaCamera;
    private GameObject ui;
    private RectTransform uiRect;

    private Vector2 uiSize;
    private float xMax;
    private float xMin;
    private float yMax;
    private float yMin;
    void Start()
    {
        ui = GameObject.Find("UI");
        uiRect = ui.GetComponent<RectTransform>();
        uiSize = uiRect.rect.size;
        EventTriggerListener.Get(gameObject).onDown = ViewPanelDown;
        EventTriggerListener.Get(gameObject).onUp = ViewPanelUp;
        EventTriggerListener.Get(gameObject).onDrag = ViewPanelDrag;
        // The box is 250 by 240 units, set 40 in from the right and top edges.
        xMax = uiSize.x - 40;
        xMin = uiSize.x - 290;
        yMax = uiSize.y - 40;
        yMin = uiSize.y - 280;
        print(GetComponent<RectTransform>().sizeDelta);
    }
    void Update()
    {
        if (Character.localCharacter != null && Character.localCharacter.movingState)
        {
            mapClickAreaCamera.gameObject.SetActive(false);
        }
    }
    void ViewPanelDown(GameObject go, PointerEventData eventData)
    {
        print(eventData.position);
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(uiRect, eventData.position, null, out pos);
        // Local points are centred on the rect, so adding half its size shifts them to a range of
        // 0 up to the full width and height.
        Vector2 value = pos + new Vector2(uiSize.x / 2, uiSize.y / 2);


        if (value.x >= xMin && value.x <= xMax && value.y >= yMin && value.y <= yMax)
        {
            mapClickAreaCamera.gameObject.SetActive(true);
            const float xRate = 0.51724136f;
            const float yRate = 0.53571427f;
            float xToMinDistance = (value.x - xMin) * xRate;
            float yToMinDistance = (value.y- yMin) * yRate;
            // Moving right or up within the box lowers world x from 64 and z from 73.
            mapClickAreaCamera.transform.position = new Vector3(64 - xToMinDistance, 70, 73 - yToMinDistance);
        }
    }

    void ViewPanelUp(GameObject go, PointerEventData eventData)
    {

    }

    void ViewPanelDrag(GameObject go, PointerEventData eventData)
    {
    }
}
