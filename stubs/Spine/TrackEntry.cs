// Stand-in for the Spine runtime's Spine.TrackEntry: every animation is one plain length long; an
// entry completes when its time reaches it (a looping one at each lap).
namespace Spine
{
    public class TrackEntry
    {
        public const float length = 1;
        internal float delay;

        internal TrackEntry(string animation, bool loop)
        {
            Animation = animation;
            Loop = loop;
        }

        public string Animation { get; private set; }

        public bool Loop { get; private set; }

        public float TrackTime { get; private set; }

        public float AttachmentThreshold { get; set; }

        public float MixDuration { get; set; }

        internal int completions
        {
            get { return Loop ? (int)(TrackTime / length) : TrackTime >= length ? 1 : 0; }
        }

        internal void Advance(float delta)
        {
            TrackTime += delta;
        }

        public override string ToString()
        {
            return Animation;
        }
    }
}
