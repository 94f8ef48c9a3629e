// Stand-in for UnityEngine.RuntimePlatform: the players the scripts tell apart.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
        WebGLPlayer = 17
    }
}
