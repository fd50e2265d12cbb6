// Stand-in for Unity's TextMesh (3D text): holds text, colour and size; needs a MeshRenderer beside it, as in Unity.
namespace UnityEngine
{
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }
}
