// Stand-in for the Spine runtime's Spine.AnimationState: one current entry per track and one queued.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, TrackEntry> queued = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(animationName, loop);
            current[trackIndex] = entry;
            queued.Remove(trackIndex);
            return entry;
        }

        /// <summary>Queues an empty animation that starts delay seconds after the current entry did.</summary>
        public TrackEntry AddEmptyAnimation(int trackIndex, float mixDuration, float delay)
        {
            var entry = new TrackEntry("<empty>", false) { MixDuration = mixDuration, delay = delay };
            queued[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return current.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;
        }

        internal void Update(float delta)
        {
            foreach (int track in new List<int>(current.Keys))
            {
                current[track].Advance(delta);
                // The switch is instant and MixDuration is never read; a delay of zero or less
                // switches at the next update, unlike Spine, which then counts from the previous
                // entry's end.
                if (queued.TryGetValue(track, out TrackEntry next) && current[track].TrackTime >= next.delay)
                {
                    current[track] = next;
                    queued.Remove(track);
                }
            }
        }
    }
}
