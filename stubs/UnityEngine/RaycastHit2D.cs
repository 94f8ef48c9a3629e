// Stand-in for UnityEngine.RaycastHit2D.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }
}
