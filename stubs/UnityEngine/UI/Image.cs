// Stand-in for Unity UI's Image: a sprite, fill settings, nothing drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type { Filled = 3 }
        public enum FillMethod { Horizontal, Radial360 = 4 }

        float fill = 1;

        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0, 1); }
        }
    }
}
