// Stand-in for the Unity engine (namespace UnityEngine): the members the game's scripts call, as a plain
// stand-in with no rendering, sound or physics simulation. Engine.cs is the host's part that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            float h = degrees * MathF.PI / 360f, s = MathF.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(h));
        }

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

        // The angles Euler takes, in degrees.
        public Vector3 eulerAngles => new Vector3(
            MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f)),
            MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)),
            MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))) * (180f / MathF.PI);

        public static Quaternion LookRotation(Vector3 forward)
        {
            float yaw = MathF.Atan2(forward.x, forward.z), pitch = -MathF.Asin(forward.y / Math.Max(forward.magnitude, 1e-6f));
            return Euler(pitch * 180f / MathF.PI, yaw * 180f / MathF.PI, 0);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public enum KeyCode { None, Escape }

    public enum WrapMode { Default, Loop }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Only a GameObject can be cloned here; any other original throws an invalid cast, while
        /// Unity also clones components.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);
        public static void Destroy(Object obj) => Engine.Destroy(obj);
    }

    // Art and sound: blank placeholders with a name and a length.
    public class AudioClip : Object { public float length = Engine.ClipLength; }
    public class AnimationClip : Object { public float length = Engine.ClipLength; }
    public class Texture : Object { }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag here, where Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable message is sent here, unlike Unity.
            active = value;
            if (!value) Engine.StopInactive();
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T[] GetComponentsInChildren<T>() where T : Component =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public Component AddComponent(Type type)
        {
            // The new script's Awake waits for the next Engine.Frame, where Unity calls it within
            // AddComponent.
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Only an exact name matches here; Unity also reads a name with slashes as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A target with no such method is skipped silently, where Unity's default SendMessage logs
        /// an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);

        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.audio;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Collider collider => gameObject.collider;
        public Renderer renderer => gameObject.renderer;
        public Camera camera => gameObject.camera;

        // A copy of this component for Instantiate's clone, with its values.
        internal virtual Component CopyTo(GameObject clone)
        {
            // MemberwiseClone copies every field, private and non-serialized ones too, and shares
            // referenced lists and arrays; Unity's Instantiate copies serialized values only.
            var c = (Component)MemberwiseClone();
            c.gameObject = clone;
            clone.components.Add(c);
            return c;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is a plain world-space field: moving a parent leaves its children where they
        /// are, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Invoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

        internal override Component CopyTo(GameObject clone)
        {
            var c = (MonoBehaviour)base.CopyTo(clone);
            c.awoken = c.started = false;
            return c;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal Engine.Routine routine;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector3 velocity;

        // The force acts for one physics step; a kinematic body takes none.
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * Time.fixedDeltaTime / mass;
        }
    }

    public class NavMeshObstacle : Behaviour { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // An orthographic stand-in: a screen pixel is a world unit in front of the camera.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.forward);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        double startedAt;

        public bool isPlaying => playing && clip != null && (loop || Time.time < startedAt + clip.length);

        public void Play()
        {
            playing = true;
            // The end is timed on Time.time, which halts at timeScale 0; Unity's sound plays on
            // regardless of timeScale.
            startedAt = Time.time;
        }

        public void Stop() => playing = false;
        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged, where Unity plays the clip over the
        /// source.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class AnimationState
    {
        public string name;
        public float time, speed = 1, length = Engine.ClipLength;
        public WrapMode wrapMode;
        public bool enabled;
        internal AnimationState Copy() => (AnimationState)MemberwiseClone();
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // A clip the scene would hold and this repository lacks is blank, of the placeholder length.
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var state)) states[name] = state = new AnimationState { name = name };
                return state;
            }
        }

        public bool Play(string animation)
        {
            foreach (var s in states.Values) s.enabled = false;
            this[animation].enabled = true;
            return true;
        }

        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void Stop(string name) => this[name].enabled = false;
        public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;

        // Moves each playing state on by a frame; a state that runs off either end stops, but a loop.
        internal void Advance(float deltaTime)
        {
            foreach (var s in states.Values.Where(s => s.enabled))
            {
                s.time += deltaTime * s.speed;
                if (s.wrapMode == WrapMode.Loop) s.time = s.length > 0 ? (s.time % s.length + s.length) % s.length : 0;
                else if (s.time > s.length || s.time < 0)
                {
                    s.enabled = false;
                    s.time = 0;
                }
            }
        }

        internal override Component CopyTo(GameObject clone)
        {
            var c = (Animation)base.CopyTo(clone);
            c.states = states.ToDictionary(p => p.Key, p => p.Value.Copy());
            return c;
        }
    }

    public class Animator : Behaviour
    {
        public string playing;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) => playing = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
        /// <summary>
        /// A whole unscaled frame, as Engine runs FixedUpdate once a frame; Unity's is its own
        /// setting.
        /// </summary>
        public static float fixedDeltaTime => Engine.FrameLength;
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480, whatever the display.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public static class Input
    {
        public static bool GetButton(string buttonName) => Engine.held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => Engine.down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => Engine.up.Contains(buttonName);
        /// <summary>
        /// An axis keeps the host's last value every frame, with no smoothing; Unity's mouse axes
        /// give each frame's movement instead.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.tapped;
        public static Vector3 mousePosition => Engine.mouse;
    }

    public static class Physics
    {
        // The nearest enabled BoxCollider of an active object along the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var box in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled))
            {
                // The box stays axis-aligned at the object's position, ignoring its rotation,
                // where Unity's box turns with the transform.
                Vector3 min = box.transform.position + box.center - box.size / 2, max = min + box.size;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                // Starting near at 0 lets a ray from inside a box hit it at distance 0; Unity
                // misses a collider that holds the ray's origin.
                float near = 0, far = float.MaxValue;
                bool hit = true;
                // The ray's span inside each pair of the box's faces; it hits where the three spans meet.
                for (int i = 0; i < 3 && hit; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f) hit = o[i] >= lo[i] && o[i] <= hi[i];
                    else
                    {
                        float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                        hit = near <= far;
                    }
                }
                if (hit && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);

        // True in the frame of a tap inside the rect (GUI space: y from the top of the screen).
        public static bool Button(Rect position, string text) =>
            Engine.tapped && position.Contains(new Vector2(Engine.mouse.x, Screen.height - Engine.mouse.y));

        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message?.ToString() ?? "Null";
            Engine.Log.Add(text);
            Console.WriteLine(text);
        }
    }

    public static class Random
    {
        public static int Range(int min, int max) => Engine.random.Next(min, max);
        /// <summary>
        /// Drawn from Engine's generator, reseeded with 0 at each Reset, so runs repeat; max itself
        /// never comes back here, while Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)Engine.random.NextDouble() * (max - min);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class QualitySettings
    {
        internal static int level;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public static class Application
    {
        public static string loadedLevelName => Engine.level;
        /// <summary>
        /// Levels grows as Engine.Load meets new names, so unless the host fills it first this is
        /// first-load order, -1 before any load; Unity gives the build index.
        /// </summary>
        public static int loadedLevel => Engine.Levels.IndexOf(Engine.level);

        // The scene ends at the end of the frame; the host builds what the level holds.
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void LoadLevel(int index) => Engine.pendingLevel = Engine.Levels[index];

        // There is no browser or store here: the address is recorded and printed.
        public static void OpenURL(string url)
        {
            Engine.OpenedURLs.Add(url);
            Console.WriteLine("OpenURL " + url);
        }
    }
}
