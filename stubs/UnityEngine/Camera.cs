// Stand-in for Unity's Camera (a projection onto the 1280×720 screen, nothing rendered) and RectTransformUtility.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static Camera cached;

        public float fieldOfView { get; set; } = 60;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // The first enabled camera on an active scene object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                if (cached != null && cached.IsMain())
                {
                    return cached;
                }
                cached = Engine.SceneObjects.ToList().Where(go => go != null && go.activeInHierarchy && go.CompareTag("MainCamera"))
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
                return cached;
            }
        }

        bool IsMain()
        {
            return enabled && gameObject.activeInHierarchy && gameObject.CompareTag("MainCamera");
        }

        // Half the view's width and height at distance z in front of the camera.
        Vector2 HalfView(float z)
        {
            float h = orthographic ? orthographicSize : Math.Max(z, 1e-4f) * MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            Vector2 half = HalfView(local.z);
            return new Vector3(Screen.width * 0.5f * (1 + local.x / half.x), Screen.height * 0.5f * (1 + local.y / half.y), local.z);
        }
    }

    public static class RectTransformUtility
    {
        // UI positions are screen pixels, so the local point is the offset from the rect's position (scale undone).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position, s = rect.lossyScale;
            localPoint = new Vector2((screenPoint.x - p.x) / (s.x != 0 ? s.x : 1), (screenPoint.y - p.y) / (s.y != 0 ? s.y : 1));
            return true;
        }
    }
}
