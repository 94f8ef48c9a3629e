// Stand-in for UnityEngine.Touch.
namespace UnityEngine
{
    /// <summary>
    /// Only three of Unity's touch values, as plain fields.
    /// </summary>
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }
}
