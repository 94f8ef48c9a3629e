// Stand-in for UnityEngine.SpriteRenderer: the sprite it would draw.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
