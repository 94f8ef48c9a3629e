// Stand-in for UnityEngine.Coroutine: null waits a frame, WaitForSeconds its time, and a nested
// IEnumerator (a CustomYieldInstruction among them) runs to its end before the outer one goes on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        int resumeFrame;
        double resumeTime;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            stack.Push(routine);
        }

        internal bool Ready
        {
            get { return !done && Time.frameCount >= resumeFrame && Engine.clock + 1e-6 >= resumeTime; }
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    done = true;
                    Debug.LogException(e);
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                resumeFrame = Time.frameCount + 1;
                resumeTime = 0;
                if (top.Current is WaitForSeconds wait)
                {
                    resumeTime = Engine.clock + wait.seconds;
                    return;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                // Any other value waits a single frame, a Coroutine or AsyncOperation included,
                // unlike Unity, which waits for those to finish.
                return;
            }
        }
    }
}
