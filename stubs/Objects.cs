// Stand-in for the engine's objects, components and behaviours, written from src/'s calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => Alive(a) ? (object)a == b : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        static bool Alive(Object o) => (object)o != null && !o.m_Destroyed;

        /// <summary>
        /// The one-argument form gives the copy an identity rotation here, while Unity's keeps the
        /// original's rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

        /// <summary>
        /// A deep copy with children and components; fields that point inside the original point at the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(map, true);
            foreach (Object o in map.Values)
            {
                foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object to))
                    {
                        f.SetValue(o, to);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Destroyed at the end of the frame.
        /// </summary>
        public static void Destroy(Object o) => Engine.s_Destroys.Add(o);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Active())
            {
                if (go.GetComponent<T>() is T t)
                {
                    return t;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.s_Roots.Add(this);
        }

        public bool activeInHierarchy => m_ActiveSelf && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here. Unity also sends OnEnable or OnDisable to the object's
        /// behaviours, which this stub never does.
        /// </summary>
        public void SetActive(bool value) => m_ActiveSelf = value;

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            if (type.IsInstanceOfType(transform))
            {
                return transform;
            }
            return m_Components.Find(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
        }

        /// <summary>
        /// Unlike Unity, the Transform is never returned here, and components that are already
        /// destroyed stay in the result.
        /// </summary>
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds first what a RequireComponent names; a Transform type replaces the object's transform.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                transform = t;
            }
            else
            {
                m_Components.Add(c);
            }
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Active())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        internal GameObject Copy(Dictionary<Object, Object> map, bool root)
        {
            var go = new GameObject(name + (root ? "(Clone)" : "")) { tag = tag, layer = layer, m_ActiveSelf = m_ActiveSelf };
            if (transform is RectTransform)
            {
                go.AddComponent<RectTransform>();
            }
            map[this] = go;
            map[transform] = go.transform;
            go.transform.localPosition = transform.localPosition;
            go.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in m_Components)
            {
                Component k = c.Copy();
                k.gameObject = go;
                go.m_Components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.Copy(map, false).transform.parent = go.transform;
            }
            return go;
        }

        internal void Kill()
        {
            m_Destroyed = true;
            transform.m_Destroyed = true;
            m_Components.ForEach(c => c.m_Destroyed = true);
            transform.m_Children.ForEach(c => c.gameObject.Kill());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            // This is a shallow copy, so a list or other reference field that is not an engine
            // Object is shared with the original. Unity's Instantiate gives the copy its own
            // copies of serialized lists.
            var c = (Component)MemberwiseClone();
            if (c is MonoBehaviour m)
            {
                m.m_Started = false;
            }
            return c;
        }
    }

    /// <summary>
    /// Children follow their parent's position; rotations are not inherited.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.position + localPosition;
            set => localPosition = m_Parent == null ? value : value - m_Parent.position;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles);
            set => eulerAngles = value.eulerAngles;
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => m_Parent;
            set
            {
                Vector3 p = position;
                if (m_Parent == null)
                {
                    Engine.s_Roots.Remove(gameObject);
                }
                else
                {
                    m_Parent.m_Children.Remove(this);
                }
                m_Parent = value;
                if (value == null)
                {
                    Engine.s_Roots.Add(gameObject);
                }
                else
                {
                    value.m_Children.Add(this);
                }
                position = p;
            }
        }

        public Transform GetChild(int index) => m_Children[index];

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(MathF.Atan2(-d.y, flat), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal float m_Wake;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = this, m_Routine = routine };
            Engine.s_Coroutines.Add(c);
            Engine.Resume(c);
            return c;
        }

        public void StopAllCoroutines() => Engine.s_Coroutines.RemoveAll(c => c.m_Owner == this);

        /// <summary>
        /// Calls the named method after the delay in game time.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.s_Invokes.Add((this, methodName, Time.time + time));

        /// <summary>
        /// Calls a message method such as Start or OnTriggerEnter if the class has one.
        /// </summary>
        public void Send(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
