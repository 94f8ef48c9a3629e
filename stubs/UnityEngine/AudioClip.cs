// Stand-in for UnityEngine.AudioClip: a sound, known here by its name only.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
