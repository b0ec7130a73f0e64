// Stand-in for the Unity engine (namespace UnityEngine): a plain replacement, not the real engine.
// It holds only the members that the game's scripts call, plus the host's part that Unity plays:
// the scene, the frame loop (Awake, Start, Update, coroutines, Invoke, Destroy) and SendMessage.
// There is no physics, rendering or sound: the example and the tests deliver collisions as messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's part: the scene and its frame loop.</summary>
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        static List<GameObject> doomed = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static double now;
        const double Slack = 1e-4; // float waits against the double clock

        /// <summary>Runs one frame of the given length, in Unity's order.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            Time.time = (float)now;
            var live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in live) Call(b, "Update");
            // A coroutine started during this frame's Update whose first yield is not a
            // WaitForSeconds resumes in this same frame here, unlike Unity, which resumes it the
            // next frame.
            foreach (var r in routines.Where(r => r.owner.destroyed || r.wake <= now + Slack).ToList())
            {
                routines.Remove(r);
                if (!r.owner.destroyed) Step(r.owner, r.routine);
            }
            foreach (var i in invokes.Where(i => i.owner.destroyed || i.due <= now + Slack).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            Sweep();
        }

        /// <summary>Removes the objects destroyed during the frame.</summary>
        static void Sweep()
        {
            foreach (var g in doomed)
            {
                scene.Remove(g);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            doomed.Clear();
        }

        /// <summary>Runs frames of the given length for the given number of seconds.</summary>
        public static void Run(float seconds, float deltaTime = 0.1f)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame(deltaTime);
        }

        /// <summary>Clears the scene, the clock, PlayerPrefs and the network between runs.</summary>
        public static void Reset()
        {
            doomed.AddRange(scene);
            Sweep();
            routines.Clear();
            invokes.Clear();
            now = 0;
            Time.time = Time.deltaTime = 0;
            PlayerPrefs.prefs.Clear();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        internal static void Destroy(GameObject g)
        {
            doomed.Add(g);
            foreach (var child in g.transform.children) Destroy(child.gameObject);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Step(owner, routine);

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, now + time));

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        /// <summary>Calls a script's message method by name, whatever its access.</summary>
        internal static void Call(object target, string method, object value = null)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            // A component passed to Destroy is ignored here; Unity would remove it from its
            // object.
            if (obj is GameObject g) Engine.Destroy(g);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>Copies the object with its children and components; references inside the copy
        /// point at the copy's own parts, as in Unity.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = Copy(original, null, map);
            copy.name += "(Clone)";
            copy.transform.position = position;
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            // Awake runs on every copied component, even on inactive objects, unlike Unity, which
            // waits until the object is activated.
            foreach (var c in map.Values.OfType<Component>()) Engine.Call(c, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            map[original] = copy;
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (var child in original.transform.children.ToList()) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }

        /// <summary>
        /// Only exact names match here; Unity also accepts a path such as a parent name, a slash
        /// and a child name.
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>Calls the named method on every component of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToList()) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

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
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    /// <summary>Rotation is not kept: nothing here renders.</summary>
    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        /// <summary>The max is excluded.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);
        /// <summary>
        /// The max is excluded here, while Unity's float Range includes it; a seed also gives other
        /// numbers than Unity's.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    /// <summary>Saved values, kept in memory.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Set by the example or a test to take the network away.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Rigidbody2D : Component { }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        bool emitting = true;
        public void Play() => isPlaying = true;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays set here until SetBool clears it; Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
    }

    public class SpriteRenderer : Behaviour { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
    }
}
