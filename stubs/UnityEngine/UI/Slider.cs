// Stand-in for Unity UI's Slider: a value kept within 0..1 (Unity's default range); no handle to drag.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float current;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public bool wholeNumbers { get; set; }

        public virtual float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? System.MathF.Round(value) : value, 0, 1);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }
}
