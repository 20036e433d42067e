// Stand-in for Unity's player loop, driven by the host: it builds a scene (nothing is called meanwhile),
// ends the build (Awake), then steps frames: Start, FixedUpdate, trigger contacts, Update, coroutines,
// InvokeRepeating and timed Destroy. Messages are found by name, public or private, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        class Routine { public MonoBehaviour owner; public IEnumerator it; public float wait; public int frame; public bool done; }
        class Repeat { public MonoBehaviour owner; public string name; public float next, rate; }
        class Timer { public Object obj; public float left; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static List<Routine> routines = new List<Routine>();
        static List<Repeat> repeats = new List<Repeat>();
        static List<Timer> timers = new List<Timer>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static int frame, pendingScene = -1;
        static bool building = true;

        /// <summary>Empties the world for a new scene built by the host; statics of the game stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                go.Kill();
            objects.Clear();
            components.Clear();
            routines.Clear();
            repeats.Clear();
            timers.Clear();
            contacts.Clear();
            pendingScene = -1;
            building = true;
            Time.timeScale = 1;
            Application.quitRequested = false;
        }

        /// <summary>Registers the builder of a scene of the build (SceneManager.LoadScene runs it).</summary>
        public static void AddScene(int index, Action build) => scenes[index] = build;

        /// <summary>Host: the live components of the scene of a type, in creation order.</summary>
        public static IEnumerable<T> All<T>() => components.OfType<T>().Where(c => !(c as Component).destroyed && (c as Component).gameObject.inScene);

        /// <summary>Makes an object that stays outside the scene, for Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void EndBuild()
        {
            building = false;
            Activated();
        }

        internal static void Activated()
        {
            if (building)
                return;
            foreach (Component c in components.ToArray())
            {
                if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    Call(c, "Awake", null);
                }
            }
        }

        internal static void RequestScene(int index) => pendingScene = index;

        public static void Step(float seconds)
        {
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                Reset();
                scenes[index]();
                EndBuild();
            }
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Starts();
            // FixedUpdate runs exactly once per step with the frame's Time.deltaTime. Unity runs
            // it zero or more times a frame at a fixed step, with Time.fixedDeltaTime as
            // deltaTime.
            Send("FixedUpdate");
            Contacts();
            Send("Update");
            Coroutines();
            Invokes();
            foreach (Timer t in timers.ToArray())
            {
                t.left -= Time.deltaTime;
                if (t.left > 0)
                    continue;
                timers.Remove(t);
                Object.Destroy(t.obj);
            }
            Starts();
            Input.keys.Clear();
            components.RemoveAll(c => c.destroyed);
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>Starts what became active, so that the host's touches between frames find it started.</summary>
        static void Starts()
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!m.started && Runs(m))
                {
                    m.started = true;
                    // An IEnumerator Start is only created here, and its body never runs, unlike
                    // Unity, which starts it as a coroutine.
                    Call(m, "Start", null);
                }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
                if (m.started && Runs(m)) Call(m, message, null);
        }

        static bool Runs(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;

        internal static object Call(object target, string name, object arg)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name, arg != null), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg != null ? 1 : 0));
                }
                methods[(type, name, arg != null)] = method;
            }
            try
            {
                return method?.Invoke(target, arg != null ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(type.Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        internal static void Message(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
                Call(m, name, arg);
        }

        internal static void Fill(object o, int depth)
        {
            // Only public fields are filled, stopping once depth passes 4. Unity's serializer also
            // fills private [SerializeField] fields and nests up to ten levels.
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || depth > 4)
                    continue;
                if (t == typeof(string))
                    f.SetValue(o, "");
                else if (t.IsArray)
                    f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
                    || t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
                {
                    object v = Activator.CreateInstance(t);
                    Fill(v, depth + 1);
                    f.SetValue(o, v);
                }
            }
        }

        static void Contacts()
        {
            Collider[] all = components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToArray();
            contacts.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy || !Overlap(p.Item1, p.Item2));
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Trigger pairs need no Rigidbody here, unlike Unity. Only OnTriggerEnter is
                    // sent, never OnTriggerStay or OnTriggerExit.
                    if (!(a.isTrigger || b.isTrigger) || !Overlap(a, b) || !contacts.Add((a, b)))
                        continue;
                    Message(a.gameObject, "OnTriggerEnter", b);
                    Message(b.gameObject, "OnTriggerEnter", a);
                }
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            // Colliders are treated as boxes aligned to the axes around each position, with half
            // their size each way, so rotation, scale and collider shape are ignored, unlike
            // Unity.
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            if (it == null)
                return;
            var r = new Routine { owner = owner, it = it, frame = frame };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            try
            {
                r.done |= !r.it.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(r.owner.GetType().Name + " coroutine: " + e);
                r.done = true;
            }
            // Only WaitForSeconds delays. Any other yielded value, including another coroutine,
            // resumes on the next frame, whereas Unity waits for a yielded coroutine to finish.
            r.wait = !r.done && r.it.Current is WaitForSeconds w ? w.seconds : 0;
        }

        static void Coroutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || r.frame == frame)
                    continue;
                if (!r.owner.gameObject.activeInHierarchy)
                {
                    r.done = true;
                    continue;
                }
                r.wait -= Time.deltaTime;
                if (r.wait <= 1e-4f)
                    Advance(r);
            }
            routines.RemoveAll(r => r.done);
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines)
                r.done |= ReferenceEquals(r.owner, owner);
        }

        internal static void AddRepeat(MonoBehaviour owner, string name, float time, float rate) =>
            repeats.Add(new Repeat { owner = owner, name = name, next = time, rate = rate });

        internal static void CancelRepeats(MonoBehaviour owner) => repeats.RemoveAll(r => ReferenceEquals(r.owner, owner));

        static void Invokes()
        {
            foreach (Repeat r in repeats.ToArray())
            {
                if (!r.owner)
                {
                    repeats.Remove(r);
                    continue;
                }
                r.next -= Time.deltaTime;
                if (r.next > 1e-4f)
                    continue;
                r.next += r.rate;
                Call(r.owner, r.name, null);
            }
        }

        internal static void DestroyLater(Object obj, float seconds) => timers.Add(new Timer { obj = obj, left = seconds });
    }
}
