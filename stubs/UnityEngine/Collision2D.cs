// Stand-in for UnityEngine.Collision2D: the other side of a contact.
namespace UnityEngine
{
    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }
}
