// Stand-in for the engine's built-in components, written from src/'s calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box of the given size around the object's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, s = (size + other.size) * 0.5f;
            return MathF.Abs(d.x) < s.x && MathF.Abs(d.y) < s.y && MathF.Abs(d.z) < s.z;
        }
    }

    /// <summary>
    /// A body of mass 1; forces added in a frame act in the next physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;
        internal Vector3 m_Acceleration, m_AngularAcceleration;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => m_Acceleration += force;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) =>
            m_AngularAcceleration += transform.rotation * torque;
    }

    public class Material
    {
        public Color color = Color.white;
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(int nameID, float value) => floats[Shader.s_Names[nameID]] = value;
    }

    public static class Shader
    {
        internal static readonly List<string> s_Names = new List<string>();

        public static int PropertyToID(string name)
        {
            if (!s_Names.Contains(name))
            {
                s_Names.Add(name);
            }
            return s_Names.IndexOf(name);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;

        public Material material => m_Material ??= new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer { }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
    }

    /// <summary>
    /// Plays its clip until stopped; clips have no length here.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Active().Find(g => g.tag == "MainCamera")?.GetComponent<Camera>();
    }

    /// <summary>
    /// Lines drawn are kept for the start to print.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;
        public static readonly List<string> lines = new List<string>();

        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add($"{from} -> {to} {color}");
    }
}
