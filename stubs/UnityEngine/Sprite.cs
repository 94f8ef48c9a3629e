// Stand-in for UnityEngine.Sprite: art, known here by its name only.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
