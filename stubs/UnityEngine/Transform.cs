// Stand-in for UnityEngine.Transform: world position kept exactly as set (children move along),
// local position against the parent, a rotation of its own, right, Translate and parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Setting it leaves the children in place; in Unity they turn around the parent with it.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.Move(delta);
                }
            }
        }

        void Move(Vector3 delta)
        {
            position = worldPosition + delta;
        }

        public Vector3 localPosition
        {
            // Parent rotation is ignored here; Unity's localPosition is measured in the parent's
            // rotated, scaled space.
            get { return parentTransform == null ? worldPosition : worldPosition - parentTransform.worldPosition; }
            set { position = parentTransform == null ? value : parentTransform.worldPosition + value; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        /// <summary>Keeps the world position, as Unity's parent setter does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public Transform Find(string childName)
        {
            foreach (Transform child in children)
            {
                if (child.name == childName)
                {
                    return child;
                }
            }
            return null;
        }
    }
}
