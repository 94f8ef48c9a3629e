// Stand-in for UnityEngine.Application: the player the game runs in (the host sets it) and LoadLevelAsync.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation(name);
            Engine.loads.Add(op);
            return op;
        }
    }
}
