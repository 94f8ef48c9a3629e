// Stand-in for UnityEngine.Renderer: holds its material and property block; draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material ownMaterial;

        public MaterialPropertyBlock propertyBlock { get; private set; }

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material()); }
            set { ownMaterial = value; }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            propertyBlock = properties;
        }
    }
}
