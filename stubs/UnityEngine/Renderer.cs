// Stand-in for Unity's Renderer and MeshRenderer: nothing is drawn; `material` gives the renderer
// its own copy of the shared material on first use, as Unity does.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // The renderer's own material, kept outside the component so an Instantiate copy makes its own.
        static readonly ConditionalWeakTable<Renderer, Material> own = new ConditionalWeakTable<Renderer, Material>();

        public Material sharedMaterial { get; set; }

        public Material material
        {
            get
            {
                return own.GetValue(this, r => r.sharedMaterial == null ? new Material() : new Material(r.sharedMaterial) { name = r.sharedMaterial.name });
            }
            set
            {
                sharedMaterial = value;
                own.AddOrUpdate(this, value);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
