// Stand-in for the engine's frame loop, time, input, physics and scene loading, written from src/'s calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene: each frame Start, FixedUpdate, a physics step, Update, coroutines, invokes,
    /// tweens, then destroys and a pending scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Object> s_Destroys = new List<Object>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour, string, float)> s_Invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
        static string s_Pending;
        internal static int s_Frame;

        public static string sceneName { get; private set; }

        /// <summary>
        /// Registers a scene builder; the build index is the order of registration.
        /// </summary>
        public static void AddScene(string name, Action build) => s_Scenes.Add((name, build));

        internal static void RequestLoad(string name) => s_Pending = name;

        internal static void RequestLoad(int buildIndex) => s_Pending = s_Scenes[buildIndex].name;

        /// <summary>
        /// Drops the loaded scene's objects and builds the named scene.
        /// </summary>
        public static void Load(string name)
        {
            s_Roots.ForEach(g => g.Kill());
            s_Roots.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Physics.s_Touching.Clear();
            DOTween.KillAll();
            sceneName = name;
            s_Scenes.First(s => s.name == name).build();
        }

        /// <summary>
        /// Removes an object from the scene so that it serves as a prefab for Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            s_Roots.Remove(go);
            return go;
        }

        /// <summary>
        /// The scene's active objects in hierarchy order.
        /// </summary>
        public static List<GameObject> Active()
        {
            var list = new List<GameObject>();
            void Add(GameObject go)
            {
                if (go.m_ActiveSelf && !go.m_Destroyed)
                {
                    list.Add(go);
                    go.transform.m_Children.ToList().ForEach(c => Add(c.gameObject));
                }
            }
            s_Roots.ToList().ForEach(Add);
            return list;
        }

        static List<MonoBehaviour> Behaviours() =>
            Active().SelectMany(g => g.m_Components).OfType<MonoBehaviour>().ToList();

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy && b.m_Started)
                {
                    b.Send(method);
                }
            }
        }

        public static void Frame()
        {
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => b.enabled && !b.m_Started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting)
                {
                    b.m_Started = true;
                    b.Send("Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // a frame to keep a fixed physics rate.
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            foreach (Coroutine c in s_Coroutines.ToList())
            {
                if (Time.time >= c.m_Wake - 1e-4f && c.m_Owner && c.m_Owner.gameObject.activeInHierarchy)
                {
                    Resume(c);
                }
            }
            foreach (var call in s_Invokes.Where(i => Time.time >= i.Item3 - 1e-4f).ToList())
            {
                s_Invokes.Remove(call);
                if (call.Item1)
                {
                    call.Item1.Send(call.Item2);
                }
            }
            DOTween.Step(Time.deltaTime);
            s_Frame++;
            foreach (Object o in s_Destroys.ToList())
            {
                if (o is GameObject go && !go.m_Destroyed)
                {
                    go.transform.parent = null;
                    s_Roots.Remove(go);
                    go.Kill();
                }
                o.m_Destroyed = true;
            }
            s_Destroys.Clear();
            Input.s_Last = new HashSet<KeyCode>(Input.s_Held);
            if (s_Pending != null)
            {
                Load(s_Pending);
                s_Pending = null;
            }
        }

        internal static void Resume(Coroutine c)
        {
            if (!c.m_Routine.MoveNext())
            {
                s_Coroutines.Remove(c);
                return;
            }
            c.m_Wake = Time.time + (c.m_Routine.Current is WaitForSeconds w ? w.m_Seconds : Time.deltaTime);
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is a fixed 0.02 s every frame, unlike Unity, where it is the measured time of
        /// the last frame. Here one second is exactly 50 frames.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Engine.s_Frame * deltaTime;
    }

    /// <summary>
    /// Keys and axes are held as the start sets them; a key is down in the first frame it is held.
    /// </summary>
    public static class Input
    {
        internal static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Last = new HashSet<KeyCode>();
        static Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static void Hold(IEnumerable<KeyCode> keys, Dictionary<string, float> axes)
        {
            s_Held = new HashSet<KeyCode>(keys);
            s_Axes = axes;
        }

        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Held.Contains(key) && !s_Last.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        /// <summary>
        /// An axis that is not held gives 0. Unity throws for an axis name that is not set up,
        /// which this stub never does.
        /// </summary>
        public static float GetAxisRaw(string axis) => s_Axes.TryGetValue(axis, out float v) ? v : 0;
    }

    /// <summary>
    /// Box colliders without rotation; triggers only, no solid collisions, no gravity.
    /// </summary>
    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Active().SelectMany(g => g.m_Components).OfType<Collider>().ToList();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody r in Engine.Active().SelectMany(g => g.m_Components).OfType<Rigidbody>().ToList())
            {
                r.velocity += r.m_Acceleration * dt;
                r.angularVelocity += r.m_AngularAcceleration * dt;
                if (r.angularVelocity.magnitude > r.maxAngularVelocity)
                {
                    r.angularVelocity = Vector3.Normalize(r.angularVelocity) * r.maxAngularVelocity;
                }
                r.m_Acceleration = r.m_AngularAcceleration = Vector3.zero;
                r.transform.position += r.velocity * dt;
            }
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (!s_Touching.Contains((a, b)))
                        {
                            // Only OnTriggerEnter is sent, and no Rigidbody is required. Unity
                            // also sends OnTriggerStay and OnTriggerExit, and it sends trigger
                            // messages only when one of the pair has a Rigidbody.
                            a.gameObject.m_Components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send("OnTriggerEnter", b));
                            b.gameObject.m_Components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send("OnTriggerEnter", a));
                        }
                    }
                }
            }
            s_Touching.Clear();
            s_Touching.UnionWith(now);
        }

        /// <summary>
        /// The nearest collider on the mask's layers that the ray meets.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, LayerMask layerMask)
        {
            hit = new RaycastHit { distance = maxDistance };
            foreach (Collider c in Colliders())
            {
                if ((layerMask.value & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                // A ray that starts inside a box gets near 0 and hits it at distance 0 here.
                // Unity's Raycast does not detect a collider that the ray starts inside.
                float near = 0, far = hit.distance;
                Vector3 min = c.transform.position - c.size * 0.5f, max = c.transform.position + c.size * 0.5f;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                    if (d[k] == 0)
                    {
                        t1 = o[k] >= lo[k] && o[k] <= hi[k] ? float.NegativeInfinity : float.PositiveInfinity;
                        t2 = float.PositiveInfinity;
                    }
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (near <= far && near < hit.distance)
                {
                    hit = new RaycastHit { collider = c, distance = near };
                }
            }
            return hit.collider != null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);

        /// <summary>
        /// This returns nothing, while Unity's LoadSceneAsync returns an AsyncOperation. The load
        /// happens at the end of the current frame.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
    }
}
