// Stand-in for UnityEngine.Time: every frame is one fixed step of Engine.step seconds.
namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; internal set; }

        public static float deltaTime
        {
            get { return Engine.step; }
        }
    }
}
