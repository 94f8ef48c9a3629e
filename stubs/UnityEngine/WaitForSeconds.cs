// Stand-in for UnityEngine.WaitForSeconds: a coroutine that yields it resumes after that much game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
