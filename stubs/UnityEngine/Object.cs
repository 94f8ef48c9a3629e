// Stand-in for UnityEngine.Object: names, Instantiate, DontDestroyOnLoad, DestroyImmediate and
// Unity's rule that a destroyed object compares equal to null and converts to false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Unity's ToString gives the name followed by the type in brackets; this stub gives the
        /// name alone.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Copies a GameObject, or the GameObject of a component, with its children and components.
        /// References inside the copied hierarchy point into the copy; the root's name ends in "(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject or a component can be copied here, as anything else fails the cast
            // to Component, whereas Unity's Instantiate clones any Object, such as a material.
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Engine.quiet++;
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            Engine.quiet--;
            if (copy.activeSelf)
            {
                Engine.Activate(copy, true);
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Copies what Unity serializes: public fields and [SerializeField] ones.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared
            // with the original here, while Unity gives the clone its own copy.
            return value;
        }

        /// <summary>The first active component of that type.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in Engine.objects)
            {
                foreach (Component c in g.components)
                {
                    if (type.IsInstanceOfType(c) && g.activeInHierarchy)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>Every active component of that type.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject g in Engine.objects)
            {
                // Only the first component of type T on each GameObject is found here; Unity
                // returns every one, several per object included.
                T c = g.GetComponent<T>();
                if (c != null && g.activeInHierarchy)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.transform.root.gameObject.kept = true;
        }

        public static void DestroyImmediate(Object target)
        {
            GameObject g = target as GameObject;
            if (g == null)
            {
                target.destroyed = true;
                return;
            }
            g.SetActive(false);
            Engine.Remove(g);
        }
    }
}
