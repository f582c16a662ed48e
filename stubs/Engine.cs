// Stand-in for the Unity engine's host part: it holds the scene and runs it on simulated time, a fixed
// frame length a frame (Awake, Start, FixedUpdate, Update, animations, invokes, coroutines, OnGUI, then
// the end of the frame's destroys and level load). The host sets the input, sends messages by method
// name (scene triggers, animation events, OnTriggerEnter), says what each level holds, and resets it all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float ClipLength = 1f;
        public static float FrameLength = 0.02f;

        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Log = new List<string>(), OpenedURLs = new List<string>(), LoadedLevels = new List<string>();
        // The levels in build order, and what each one holds.
        public static readonly List<string> Levels = new List<string>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static double time;
        internal static string level = "", pendingLevel;
        internal static System.Random random = new System.Random(0);
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool tapped;
        internal static Vector3 mouse;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invoked> invokes = new List<Invoked>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public int frame;
            public Routine inner;
            public bool done;
        }

        class Invoked
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        // A new run: an empty scene, time 0, no input, prefs or records, and the scripts' static fields
        // back to their first values, as the engine's reload of the scripts gives them.
        public static void Reset()
        {
            foreach (var o in Objects.ToList()) Kill(o);
            foreach (var list in new IList[] { Log, OpenedURLs, LoadedLevels, Levels, routines, invokes, doomed }) list.Clear();
            Scenes.Clear();
            held.Clear(); down.Clear(); up.Clear(); keys.Clear(); axes.Clear();
            PlayerPrefs.values.Clear();
            QualitySettings.level = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            time = frame = 0;
            level = "";
            pendingLevel = null;
            tapped = false;
            random = new System.Random(0);
            var stubs = typeof(Engine).Assembly;
            foreach (var type in AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == stubs || a.GetReferencedAssemblies().Any(r => r.Name == stubs.GetName().Name))
                .SelectMany(a => a.GetTypes()).Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsGenericTypeDefinition))
            {
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                type.TypeInitializer?.Invoke(null, null);
            }
        }

        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                frame++;
                Time.deltaTime = FrameLength * Time.timeScale;
                time += Time.deltaTime;
                foreach (var b in Live()) if (!b.awoken && Running(b)) { b.awoken = true; Call(b, "Awake"); }
                foreach (var b in Live()) if (!b.started && b.enabled && Running(b)) { b.started = true; Call(b, "Start"); }
                Broadcast("FixedUpdate");
                Broadcast("Update");
                foreach (var a in Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Animation>()).ToList()) a.Advance(Time.deltaTime);
                foreach (var i in invokes.ToList())
                {
                    if (invokes.Contains(i) && Running(i.owner) && Due(i.next))
                    {
                        i.next += i.rate;
                        Call(i.owner, i.method);
                    }
                }
                foreach (var r in routines.ToList())
                    if (!r.done && r.frame != frame && (r.inner == null || r.inner.done) && Due(r.wake)) Step(r);
                routines.RemoveAll(r => r.done);
                Broadcast("OnGUI");
                foreach (var o in doomed.ToList()) Kill(o);
                doomed.Clear();
                invokes.RemoveAll(i => i.owner.destroyed);
                StopInactive();
                if (pendingLevel != null) Load(pendingLevel);
                down.Clear(); up.Clear(); keys.Clear();
                tapped = false;
            }
        }

        // The frame's message to every started, enabled script of an active object.
        static void Broadcast(string method)
        {
            foreach (var b in Live()) if (b.started && b.enabled && Running(b)) Call(b, method);
        }

        // Simulated time has reached the moment (within float rounding of the frame length).
        static bool Due(double at) => time + 1e-6 >= at;

        public static void Run(float seconds) => Frame((int)Math.Round(seconds / FrameLength));

        // Ends the scene now and builds the level's own, if the host said what it holds.
        public static void Load(string name)
        {
            pendingLevel = null;
            foreach (var o in Objects.ToList()) Kill(o);
            routines.Clear();
            invokes.Clear();
            level = name;
            if (!Levels.Contains(name)) Levels.Add(name);
            LoadedLevels.Add(name);
            Console.WriteLine("Loaded level " + name);
            if (Scenes.TryGetValue(name, out var build)) build();
        }

        // Input for the next frame: a button held or let go, a key pressed, an axis, a tap at a screen point.
        public static void Button(string name, bool pressed)
        {
            if (pressed && held.Add(name)) down.Add(name);
            if (!pressed && held.Remove(name)) up.Add(name);
        }

        public static void Key(KeyCode key) => keys.Add(key);
        public static void Axis(string name, float value) => axes[name] = value;

        public static void Tap(float x, float y)
        {
            tapped = true;
            mouse = new Vector3(x, y, 0);
        }

        // Two colliders meet: each object's scripts get OnTriggerEnter with the other's collider. As in
        // Unity, a collider that is switched off neither gets nor gives a trigger entry.
        public static void Touch(GameObject a, GameObject b)
        {
            if (a.collider?.enabled == false || b.collider?.enabled == false) return;
            Send(a, "OnTriggerEnter", b.collider);
            Send(b, "OnTriggerEnter", a.collider);
        }

        // Fills the script's unassigned references as a scene without its art would hold them: blank
        // clips and sounds, and for objects and components a blank inactive object with an Animation and
        // an AudioSource (and the component); an empty array gets ten of them.
        public static T Fill<T>(T script) where T : Component
        {
            foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!typeof(Object).IsAssignableFrom(type) || type == typeof(Object)) continue;
                if (!f.FieldType.IsArray && (Object)f.GetValue(script) == null) f.SetValue(script, Blank(type, f.Name));
                if (f.FieldType.IsArray && !(f.GetValue(script) is Array a && a.Length > 0))
                {
                    var array = Array.CreateInstance(type, 10);
                    for (int i = 0; i < array.Length; i++) array.SetValue(Blank(type, f.Name + " " + i), i);
                    f.SetValue(script, array);
                }
            }
            return script;
        }

        static Object Blank(Type type, string name)
        {
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            {
                var asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            var go = new GameObject(name);
            go.AddComponent<Animation>();
            go.AddComponent<AudioSource>();
            go.SetActive(false);
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type) ?? go.AddComponent(type);
        }

        internal static void Send(GameObject target, string method, object value)
        {
            if (!target.activeInHierarchy) return;
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (value == null) Call(b, method);
                else Call(b, method, value);
            }
        }

        static List<MonoBehaviour> Live() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Running(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        // A method the script holds under that name is called; one that returns IEnumerator runs as a coroutine.
        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m == null) return;
            object result = null;
            try { result = m.Invoke(b, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            if (result is IEnumerator routine) StartCoroutine(b, routine);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (!Running(owner))
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                r.done = true;
            }
            else
            {
                routines.Add(r);
                Step(r);
            }
            return new Coroutine { routine = r };
        }

        // Runs the coroutine to its next yield: null waits a frame, WaitForSeconds that long, a coroutine its end.
        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                r.done = true;
                return;
            }
            r.frame = frame;
            r.wake = time;
            r.inner = null;
            if (r.body.Current is WaitForSeconds w) r.wake = time + w.seconds;
            if (r.body.Current is Coroutine c) r.inner = c.routine;
            if (r.body.Current is IEnumerator e) r.inner = StartCoroutine(r.owner, e).routine;
        }

        // Coroutines stop with their object's deactivation or destruction.
        internal static void StopInactive()
        {
            foreach (var r in routines) if (!Running(r.owner)) r.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add(new Invoked { owner = owner, method = method, next = time + delay, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == owner && i.method == method);

        internal static void Destroy(Object obj)
        {
            if (obj) doomed.Add(obj);
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            Objects.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            go.transform.parent = null;
        }

        // Instantiate: the object with its components' values and its children, at the given place.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation, string suffix = "(Clone)")
        {
            var clone = new GameObject(original.name + suffix) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var c in original.components.Where(c => !(c is Transform))) c.CopyTo(clone);
            foreach (var child in original.transform.children.ToList())
                Clone(child.gameObject, child.position - original.transform.position + position, child.rotation, "").transform.parent = clone.transform;
            return clone;
        }
    }
}
