// Stand-in for UnityEngine.Collider2D.
namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }
}
