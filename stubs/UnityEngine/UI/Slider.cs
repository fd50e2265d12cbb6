// Stand-in for Unity UI's Slider: a value kept within 0..1 (Unity's default range); no handle to drag.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        float current;

        public virtual float value
        {
            get { return current; }
            set { current = Mathf.Clamp(value, 0, 1); }
        }
    }
}
