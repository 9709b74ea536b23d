// Stand-in for the Unity engine, not Unity's code: objects, components and transforms, with only
// the members that the game's scripts call. Host.cs runs them as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool gone;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null)
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        internal static bool Alive(Object o) => (object)o != null && !o.gone;

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Host.Instantiate(original, position, rotation);

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Components<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.all.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.WakeAll(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it runs no code, unlike Unity, where switching a
        /// MonoBehaviour's enabled on or off calls its OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing, unlike Unity, whose StartCoroutine hands back a Coroutine that can be
        /// passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// Keeps world position and rotation; children move and turn with their parent.
    /// </summary>
    public class Transform : Component
    {
        private Vector3 pos;
        private Quaternion rot = Quaternion.identity;
        private Transform par;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// A plain field kept per object and never combined with the parent's, unlike Unity, where
        /// localScale is a property relative to the parent and a child's world scale is multiplied
        /// by its parents'.
        /// </summary>
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => pos;
            set
            {
                foreach (Transform child in children)
                {
                    child.position += value - pos;
                }
                pos = value;
            }
        }

        public Quaternion rotation
        {
            get => rot;
            set
            {
                Quaternion turn = value * Quaternion.Inverse(rot);
                foreach (Transform child in children)
                {
                    child.rotation = turn * child.rot;
                    child.position = pos + turn * (child.pos - pos);
                }
                rot = value;
            }
        }

        public Transform parent
        {
            get => par;
            set
            {
                par?.children.Remove(this);
                par = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Vector3 forward => rot * Vector3.forward;
        public Vector3 right => rot * Vector3.right;

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if (worldPosition != pos)
            {
                rotation = Quaternion.LookRotation(worldPosition - pos, worldUp);
            }
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rot * translation;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
