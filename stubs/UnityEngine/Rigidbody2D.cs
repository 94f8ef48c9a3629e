// Stand-in for UnityEngine.Rigidbody2D: a body that is not kinematic falls by gravity and moves by
// its velocity each step; nothing collides (the host delivers contacts).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>A force over one step on a body of mass 1, as ForceMode2D.Force.</summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic)
            {
                velocity += force * Engine.step;
            }
        }

        internal void Step()
        {
            if (!isKinematic)
            {
                velocity += Physics2D.gravity * gravityScale * Engine.step;
                transform.position += (Vector3)(velocity * Engine.step);
            }
        }
    }
}
