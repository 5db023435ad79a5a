/*
 * Stand-in for the Unity engine (UnityEngine): objects, components, transforms and the frame loop.
 * Not the engine: a plain replacement so that the game's scripts run here. Engine is the host's side
 * (frames, input, reset); everything else carries the engine's own names for what the scripts call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine types the game's scripts use, with Engine as the host's frame loop. Each
    /// frame starts new scripts, runs FixedUpdate, physics and Update once, then runs due invokes,
    /// ticks the animators and carries out due destroys.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Object
    {
        public string name;

        // Only GameObjects are destroyed: at the end of the frame in which the delay runs out.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is GameObject go) Engine.destroys.Add((go, Time.time + t));
        }

        // Copies a prefab with its children and components; references inside it point at the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here and the cast throws for a component, unlike
            // Unity's Instantiate, which accepts a component and returns the copy's component.
            GameObject copy = Engine.Copy((GameObject)(Object)original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the method on every script of the object that has it, private ones too.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently, unlike Unity, whose SendMessage by
            // default logs an error when nothing receives it.
            object[] args = value == null ? new object[0] : new[] { value };
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, args);
        }

        /// <summary>
        /// The name is compared whole; Unity also reads a name containing slashes as a path through
        /// parents, which this stub does not.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty result in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
    }

    // The host's side: it builds scenes, feeds input and runs frames of Step seconds.
    public static class Engine
    {
        public const float Step = 0.02f;
        public static TextWriter Out = Console.Out;
        public static bool HasQuit { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject go, float due)> destroys = new List<(GameObject, float)>();
        static int frame;
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> downAt = new Dictionary<string, int>(), upAt = new Dictionary<string, int>();

        // Takes an object and its children out of the scene: a prefab, only copied by Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in Tree(go)) objects.Remove(o);
            return go;
        }

        // Drops every object, pending call and input, and sets the clock back to 0.
        public static void Reset()
        {
            Clear();
            frame = 0;
            Time.time = 0f;
            HasQuit = false;
            held.Clear();
            downAt.Clear();
            upAt.Clear();
        }

        internal static void Clear()
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
        }

        // Holds exactly these keys and on-screen buttons from the next frame on.
        public static void Hold(IEnumerable<string> names)
        {
            var now = new HashSet<string>(names);
            foreach (string n in held.Except(now).ToList()) { held.Remove(n); upAt[n] = frame + 1; }
            foreach (string n in now.Except(held).ToList()) { held.Add(n); downAt[n] = frame + 1; upAt.Remove(n); }
        }

        internal static bool Held(string name) => held.Contains(name);
        internal static bool Down(string name) => held.Contains(name) && downAt.TryGetValue(name, out int f) && f == frame;
        internal static bool Up(string name) => upAt.TryGetValue(name, out int f) && f == frame;

        public static void Frame()
        {
            Time.time = (float)(++frame * (double)Step);
            SceneManager.LoadPending();
            foreach (Component c in Components())
            {
                if (!c.gameObject.activeInHierarchy) continue;
                // Only Start is called on a new script; Awake and OnEnable, which Unity calls
                // before it, never run in this stub.
                if (c is MonoBehaviour b && !b.started) { b.started = true; Call(b, "Start"); }
                else if (c is Animator a && !a.appeared) { a.appeared = true; a.Play(null); }
            }
            // FixedUpdate runs exactly once per frame of Step seconds, where Unity may run it zero
            // or several times in a frame.
            Run("FixedUpdate");
            Physics.Simulate(Step);
            Run("Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (!i.target.gameObject.destroyed) Call(i.target, i.method);
            }
            foreach (Animator a in Components().OfType<Animator>()) if (a.gameObject.activeInHierarchy) a.Tick();
            foreach (var d in destroys.Where(d => d.due <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                d.go.transform.parent?.children.Remove(d.go.transform);
                foreach (GameObject o in Tree(d.go)) { o.destroyed = true; objects.Remove(o); }
            }
        }

        static Component[] Components() => objects.SelectMany(o => o.components).ToArray();

        static void Run(string method)
        {
            foreach (MonoBehaviour b in Components().OfType<MonoBehaviour>())
                if (b.started && b.gameObject.activeInHierarchy && !b.gameObject.destroyed) Call(b, method);
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            go.SetActive(original.activeSelf);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform))) map[c] = go.Add(c.Clone());
            foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        // Calls a script's method by name; an exception in it is printed and the frame goes on.
        internal static void Call(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            try { m?.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Out.WriteLine($"error {target.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }
}
