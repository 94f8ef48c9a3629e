// Stand-in for the Spine runtime's Spine.Unity.SkeletonAnimation: plays animations by name on
// tracks and advances them by deltaTime x timeScale while it is active; draws nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        [SerializeField] string _animationName;
        public bool loop;
        public float timeScale = 1;

        public Skeleton skeleton { get; private set; } = new Skeleton();

        public AnimationState state { get; private set; }

        public AnimationState AnimationState
        {
            get { return state; }
        }

        /// <summary>The animation on track 0; setting it starts that animation with the loop flag.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state == null ? null : state.GetCurrent(0);
                return entry == null ? _animationName : entry.Animation;
            }
            set
            {
                _animationName = value;
                if (state != null)
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        void Awake()
        {
            state = new AnimationState();
            if (!string.IsNullOrEmpty(_animationName))
            {
                state.SetAnimation(0, _animationName, loop);
            }
        }

        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }
}
