// Stand-in for UnityEngine.Object: a name, "a destroyed object counts as null", Instantiate (a deep copy of
// the GameObject tree whose inner references point at the copies), Destroy and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original, null);
            Transform t = copy is GameObject go ? go.transform : (copy as Component).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree)
            {
                var copy = new GameObject(go == root ? go.name + "(Clone)" : go.name) { tag = go.tag, active = go.active };
                copy.transform.position = go.transform.position;
                copy.transform.rotation = go.transform.rotation;
                copy.transform.SetParent(go == root ? parent : ((GameObject)map[go.transform.parent.gameObject]).transform);
                map[go] = copy;
                map[go.transform] = copy.transform;
            }
            var copies = new List<Component>();
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.Where(c => !(c is Transform)))
                {
                    // Every field is copied here, private and non-serialized ones included,
                    // whereas Unity's Instantiate copies only serialized fields.
                    var k = (Component)c.MemberwiseClone();
                    k.gameObject = (GameObject)map[go];
                    k.awoken = k.started = false;
                    k.gameObject.components.Add(k);
                    World.components.Add(k);
                    map[c] = k;
                    copies.Add(k);
                }
            }
            foreach (Component k in copies)
            {
                Remap(k, map);
            }
            World.Activated();
            return (T)map[original];
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, tree);
            }
        }

        static void Remap(Component k, Dictionary<Object, Object> map)
        {
            for (Type t = k.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(k);
                    if (v is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        f.SetValue(k, mapped);
                    }
                    else if (v is IList list)
                    {
                        IList copy = list is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(list.GetType());
                        for (int i = 0; i < list.Count; i++)
                        {
                            object e = list[i] is Object eo && map.TryGetValue(eo, out Object me) ? me : list[i];
                            if (copy is Array) copy[i] = e; else copy.Add(e);
                        }
                        f.SetValue(k, copy);
                    }
                    else if (v is IDictionary d)
                    {
                        var copy = (IDictionary)Activator.CreateInstance(d.GetType());
                        foreach (DictionaryEntry e in d) copy[e.Key] = e.Value;
                        f.SetValue(k, copy);
                    }
                }
            }
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (!obj)
                return;
            if (t > 0)
            {
                World.DestroyLater(obj, t);
                return;
            }
            // Destruction happens at once here, while Unity defers it to the end of the current
            // frame, so the object still works until then.
            if (obj is GameObject go)
            {
                go.Kill();
            }
            else
            {
                obj.destroyed = true;
                (obj as Component)?.gameObject.components.Remove((Component)obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return World.components.OfType<T>().FirstOrDefault(c => (c as Component).gameObject.activeInHierarchy);
        }
    }
}
