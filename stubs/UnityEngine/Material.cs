// Stand-in for UnityEngine.Material: the texture offset a scrolling background sets.
namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }
}
