// Stand-in for UnityEngine.Animator: remembers the state it was told to play.
namespace UnityEngine
{
    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }
}
