// Stand-in for UnityEngine.Physics2D: Raycast is a point test against the boxes of the active
// colliders on the mask's layers; no simulation beyond Rigidbody2D's own step.
namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (GameObject g in Engine.objects)
            {
                BoxCollider2D box = g.GetComponent<BoxCollider2D>();
                if (box != null && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0 && box.Contains(origin))
                {
                    return new RaycastHit2D { collider = box };
                }
            }
            return new RaycastHit2D();
        }
    }
}
