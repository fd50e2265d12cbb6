// Stand-in for Unity's Canvas: holds its settings; UI positions are screen pixels anyway.
namespace UnityEngine
{
    public enum RenderMode
    {
        WorldSpace = 2
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }
}
