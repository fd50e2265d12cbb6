// Stand-in for Unity UI's Slider: a value kept within minValue..maxValue; no handle to drag.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float min, max = 1, current;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public bool wholeNumbers { get; set; }

        public float minValue
        {
            get { return min; }
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        public virtual float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? System.MathF.Round(value) : value, min, max);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }

        public float normalizedValue
        {
            get { return max == min ? 0 : (current - min) / (max - min); }
            set { this.value = min + (max - min) * value; }
        }
    }
}
