// Stand-in for the Unity player itself: the host's handle on the frame loop, the loaded scene, the
// assets that Resources serves and the scene builders that SceneManager loads. No renderer, no
// physics solver, no audio output: the host delivers contacts and reads what is reported.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame: FixedUpdate and Update both run once per step.</summary>
        public const float step = 0.02f;

        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        /// <summary>What the host prints as it happens: ads, sounds, scene loads, exceptions.</summary>
        public static readonly List<string> log = new List<string>();
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static readonly List<string> messages = new List<string>();
        public static Action<string> output;
        public static string sceneName { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        // Each script type's message method, and whether it takes the argument.
        static readonly Dictionary<(Type, string), (MethodInfo, bool)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();
        internal static int quiet;
        internal static double clock;
        static string pendingScene;

        /// <summary>
        /// A fresh start of the player: no objects, assets, scenes, save or input, and the game's
        /// static fields back to their defaults.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                Remove(g);
            }
            foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types))
            {
                if (t.IsSubclassOf(typeof(MonoBehaviour)))
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsLiteral)
                        {
                            // Unlike a fresh start of the player, a non-readonly static field with
                            // an initializer is set to null or zero here rather than to its
                            // initial value.
                            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                        }
                    }
                }
            }
            scenes.Clear();
            resources.Clear();
            log.Clear();
            exceptions.Clear();
            messages.Clear();
            loads.Clear();
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Application.platform = RuntimePlatform.Android;
            pendingScene = sceneName = null;
            clock = 0;
            Time.frameCount = 0;
        }

        static Type[] Types(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// Runs a builder with every message held back, then wakes the active objects it made, as a
        /// scene load does.
        /// </summary>
        public static void Build(Action build)
        {
            int mark = objects.Count;
            quiet++;
            try
            {
                build();
            }
            finally
            {
                quiet--;
            }
            foreach (GameObject g in objects.Skip(mark).ToArray())
            {
                if (g.transform.parent == null && g.activeSelf && !g.destroyed)
                {
                    Activate(g, true);
                }
            }
        }

        /// <summary>Takes a hierarchy out of the scene: a prefab that only Instantiate copies.</summary>
        public static void MakeAsset(GameObject root)
        {
            root.asset = true;
            Unlist(root);
            foreach (Transform child in root.transform.children)
            {
                MakeAsset(child.gameObject);
            }
        }

        /// <summary>Loads the scene now, as at the end of a frame.</summary>
        public static void Load(string name)
        {
            pendingScene = null;
            foreach (GameObject g in objects.ToArray())
            {
                if (g.transform.parent == null && !g.kept && !g.destroyed)
                {
                    g.SetActive(false);
                    Remove(g);
                }
            }
            sceneName = name;
            Report("scene: " + name);
            Build(scenes[name]);
        }

        internal static void LoadAtEndOfFrame(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                throw new ArgumentException("Scene '" + name + "' is not in the build");
            }
            pendingScene = name;
        }

        public static void Frame()
        {
            Time.frameCount++;
            // The clock advances a fixed 0.02 seconds each frame, however much real time passes,
            // unlike Unity, where frame time varies.
            clock += step;
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (Live(b) && b.awoken && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in all)
            {
                if (Live(b) && b.started)
                {
                    // FixedUpdate runs exactly once each frame, followed by one physics step; in
                    // Unity, the number of fixed steps in a frame follows elapsed time and can be
                    // zero or several.
                    Send(b, "FixedUpdate");
                }
            }
            foreach (Rigidbody2D body in bodies.ToArray())
            {
                if (!body.destroyed && body.gameObject.activeInHierarchy)
                {
                    body.Step();
                }
            }
            foreach (MonoBehaviour b in all)
            {
                if (Live(b) && b.started)
                {
                    Send(b, "Update");
                }
            }
            foreach (MonoBehaviour b in all)
            {
                foreach (Coroutine c in b.routines.ToArray())
                {
                    if (c.Ready)
                    {
                        c.Step();
                    }
                }
                b.routines.RemoveAll(c => c.done);
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                op.Advance();
            }
            Input.Clear();
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Report(string line)
        {
            log.Add(line);
            output?.Invoke(line);
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static void Add(GameObject g)
        {
            objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.asset)
            {
                return;
            }
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
            }
            if (c is Rigidbody2D body)
            {
                bodies.Add(body);
            }
        }

        internal static void Remove(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components)
            {
                c.destroyed = true;
            }
            Unlist(g);
            foreach (Transform child in g.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
            g.transform.parent = null;
        }

        // Out of the scene's lists: no messages, no physics step, no Find.
        static void Unlist(GameObject g)
        {
            objects.Remove(g);
            foreach (Component c in g.components)
            {
                behaviours.Remove(c as MonoBehaviour);
                bodies.Remove(c as Rigidbody2D);
            }
        }

        /// <summary>The object just turned on or off in the hierarchy: tells its behaviours and its children's.</summary>
        internal static void Activate(GameObject g, bool active)
        {
            if (quiet > 0 || g.asset)
            {
                return;
            }
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed && g.activeInHierarchy == active)
                {
                    if (active)
                    {
                        Enable(b);
                    }
                    else
                    {
                        Send(b, "OnDisable");
                        b.StopAllCoroutines();
                    }
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (quiet > 0 || b.gameObject.asset)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (Live(b))
            {
                Send(b, "OnEnable");
            }
        }

        /// <summary>Calls the script's method of that name, if it has one; an exception is logged.</summary>
        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out (MethodInfo, bool) found))
            {
                MethodInfo method = null;
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                }
                methods[(type, name)] = found = (method, method != null && method.GetParameters().Length > 0);
            }
            (MethodInfo m, bool takesArg) = found;
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, takesArg ? new[] { arg } : null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
