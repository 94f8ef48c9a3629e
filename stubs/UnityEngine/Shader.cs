// Stand-in for UnityEngine.Shader: one id for each property name.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                ids[name] = id = ids.Count + 1;
            }
            return id;
        }
    }
}
