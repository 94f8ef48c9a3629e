// Stand-in for UnityEngine.AsyncOperation: a scene load that stops at 0.9 until allowSceneActivation is set.
namespace UnityEngine
{
    public class AsyncOperation
    {
        readonly string scene;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        public float progress { get; private set; }

        public bool allowSceneActivation { get; set; } = true;

        // Once a frame: loading takes one frame, activation waits for the flag.
        internal void Advance()
        {
            if (progress < 0.9f)
            {
                progress = 0.9f;
            }
            else if (allowSceneActivation)
            {
                progress = 1;
                Engine.loads.Remove(this);
                Engine.LoadAtEndOfFrame(scene);
            }
        }
    }
}
