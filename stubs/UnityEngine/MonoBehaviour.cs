// Stand-in for UnityEngine.MonoBehaviour: the frame loop calls its messages; coroutines and print.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield at once, then on from the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(routine);
            routines.Add(c);
            c.Step();
            return c;
        }

        internal void StopAllCoroutines()
        {
            foreach (Coroutine c in routines)
            {
                c.done = true;
            }
            routines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
