// Stand-in for UnityEngine.Resources: the assets the host registered in Engine.resources by path.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Engine.resources.TryGetValue(path, out Object asset) ? asset as T : null;
        }
    }
}
