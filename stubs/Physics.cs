/*
 * Stand-in for the Unity engine (UnityEngine): physics contacts between spheres, layers, and the
 * Animator with clips that are lists of animation events. Not the engine: a plain replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        // A layer name gets its number the first time it is asked for.
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    public static class Physics
    {
        static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        // Moves each body along its velocity, stopping at the first collider its path meets, then
        // pushes it out of any collider it overlaps. Every pair that met gets OnCollisionEnter.
        internal static void Simulate(float dt)
        {
            List<SphereCollider> colliders = Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<SphereCollider>()).ToList();
            var met = new List<(GameObject, GameObject)>();
            foreach (Rigidbody rb in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
            {
                Transform t = rb.transform;
                SphereCollider a = rb.GetComponent<SphereCollider>();
                Vector3 start = t.position, path = rb.velocity * dt;
                var others = colliders.Where(b => a != null && b != a && !ignored[a.gameObject.layer, b.gameObject.layer]).ToList();
                float first = 1f;
                SphereCollider hit = null;
                foreach (SphereCollider b in others)
                {
                    float part = Sweep(start, path, b.transform.position, a.radius + b.radius);
                    if (part < first) { first = part; hit = b; }
                }
                t.position = start + path * first;
                if (hit != null) met.Add((a.gameObject, hit.gameObject));
                foreach (SphereCollider b in others)
                {
                    Vector3 apart = t.position - b.transform.position;
                    float reach = a.radius + b.radius;
                    if (apart.sqrMagnitude >= reach * reach) continue;
                    met.Add((a.gameObject, b.gameObject));
                    t.position = b.transform.position + (apart.sqrMagnitude > 0f ? apart.normalized : -t.forward) * reach;
                }
            }
            foreach (var (a, b) in met.Distinct())
            {
                a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
                b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
            }
        }

        // The part (0..1) of the path after which a sphere moving from start first reaches the given
        // distance of center; 1 when it never does or is already there and moving away.
        static float Sweep(Vector3 start, Vector3 path, Vector3 center, float reach)
        {
            Vector3 f = start - center;
            float a = Vector3.Dot(path, path), b = 2f * Vector3.Dot(f, path), c = f.sqrMagnitude - reach * reach;
            if (a == 0f) return 1f;
            if (c < 0f) return b < 0f ? 0f : 1f;
            float disc = b * b - 4f * a * c;
            if (disc < 0f) return 1f;
            float t = (-b - (float)Math.Sqrt(disc)) / (2f * a);
            return t >= 0f && t < 1f ? t : 1f;
        }
    }

    public class Animator : Component
    {
        class Clip
        {
            public string cue;
            public (float time, string method)[] events;
        }

        class Playing
        {
            public Clip clip;
            public float start;
            public int next;
        }

        List<Clip> clips = new List<Clip>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<Playing> playing = new List<Playing>();
        internal bool appeared;

        // The host's side: a clip started by a trigger or by a bool of this name turning true, or,
        // with a null cue, by the object appearing; its events go to this object at their times.
        public void AddClip(string cue, params (float time, string method)[] events) =>
            clips.Add(new Clip { cue = cue, events = events });

        public void SetTrigger(string name) => Play(name);

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was) Play(name);
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        internal void Play(string cue)
        {
            foreach (Clip c in clips.Where(c => c.cue == cue && playing.All(p => p.clip != c)).ToList())
                playing.Add(new Playing { clip = c, start = Time.time });
        }

        internal void Tick()
        {
            foreach (Playing p in playing.ToList())
            {
                while (p.next < p.clip.events.Length && p.start + p.clip.events[p.next].time <= Time.time + 1e-4f)
                    gameObject.SendMessage(p.clip.events[p.next++].method);
                if (p.next == p.clip.events.Length) playing.Remove(p);
            }
        }

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.bools = new Dictionary<string, bool>();
            copy.playing = new List<Playing>();
            copy.appeared = false;
            return copy;
        }
    }
}
