// Stand-in for the Spine runtime's Spine.Unity.WaitForSpineAnimationComplete: a coroutine waits
// until the track entry next completes.
using UnityEngine;

namespace Spine.Unity
{
    public class WaitForSpineAnimationComplete : CustomYieldInstruction
    {
        readonly TrackEntry entry;
        readonly int completions;

        public WaitForSpineAnimationComplete(TrackEntry trackEntry)
        {
            entry = trackEntry;
            completions = trackEntry.completions;
        }

        public override bool keepWaiting
        {
            get { return entry.completions == completions; }
        }
    }
}
