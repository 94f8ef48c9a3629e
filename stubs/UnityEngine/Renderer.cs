// Stand-in for UnityEngine.Renderer: holds its material and property block; draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material ownMaterial;

        MaterialPropertyBlock block;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material()); }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block = properties;
        }

        /// <summary>Copies the values last set into dest.</summary>
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.CopyFrom(block);
        }
    }
}
