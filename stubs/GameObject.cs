// Stand-in for UnityEngine.GameObject, Component, Behaviour, MonoBehaviour and Transform: a tree of objects
// with components; positions are world positions (children don't follow their parents).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, prefab;
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            World.objects.Add(this);
            transform = new Transform { gameObject = this };
            components.Add(transform);
            World.components.Add(transform);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        internal bool inScene => transform.parent == null ? !prefab : transform.parent.gameObject.inScene;

        public void SetActive(bool value)
        {
            active = value;
            if (value)
                World.Activated();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            World.components.Add(c);
            if (c is MonoBehaviour)
                World.Fill(c, 0);
            World.Activated();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => World.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public void SendMessage(string methodName, object value = null) => World.Message(this, methodName, value);

        internal void Kill()
        {
            destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Kill();
            transform.SetParent(null);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(gameObject, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
                return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => World.StartRoutine(this, routine);

        public void StartCoroutine(string methodName) => World.StartRoutine(this, World.Call(this, methodName, null) as IEnumerator);

        public void StopAllCoroutines() => World.StopRoutines(this);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddRepeat(this, methodName, time, repeatRate);

        public void CancelInvoke() => World.CancelRepeats(this);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Only a direct child's exact name matches here, while Unity's Transform.Find also accepts
        /// a path of names separated by slashes.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
    }
}
