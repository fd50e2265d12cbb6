// Stand-in for CN Controls' SimpleJoystick: a touch joystick whose stick offset gives two axes.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        /// <summary>How far (pixels) the stick may move from the centre; that distance is axis value 1.</summary>
        public float MovementRange = 50f;
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";
        /// <summary>When true the joystick centres where the finger lands, else on its own position.</summary>
        public bool SnapsToFinger = true;
        /// <summary>Optional stick image, moved with the finger and put back on release.</summary>
        public RectTransform Stick;

        [NonSerialized] internal float horizontal;
        [NonSerialized] internal float vertical;
        [NonSerialized] Vector2 centre;
        [NonSerialized] Vector3 stickRest;

        public void OnPointerDown(PointerEventData eventData)
        {
            Vector3 p = transform.position;
            centre = SnapsToFinger ? eventData.position : new Vector2(p.x, p.y);
            if (Stick != null)
            {
                stickRest = Stick.position;
            }
            CnInputManager.Hold(this);
            OnDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            float dx = eventData.position.x - centre.x;
            float dy = eventData.position.y - centre.y;
            float length = MathF.Sqrt(dx * dx + dy * dy);
            if (length > MovementRange)
            {
                dx *= MovementRange / length;
                dy *= MovementRange / length;
            }
            horizontal = MovementRange > 0 ? dx / MovementRange : 0f;
            vertical = MovementRange > 0 ? dy / MovementRange : 0f;
            if (Stick != null)
            {
                Stick.position = new Vector3(centre.x + dx, centre.y + dy, Stick.position.z);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            horizontal = 0f;
            vertical = 0f;
            if (Stick != null)
            {
                Stick.position = stickRest;
            }
            CnInputManager.Let(this);
        }
    }
}
