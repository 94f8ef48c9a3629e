// Stand-in for UnityEngine.AudioSource: no audio output; a clip played while not muted is reported.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
            {
                Engine.Report("sound: " + (clip == null ? "none" : clip.name));
            }
        }
    }
}
