// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour): not Unity's code, only what the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        /// <summary>Takes effect at the end of the current frame, as in Unity.</summary>
        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }

        /// <summary>
        /// Flags whatever it is given, a child object too. Unity keeps only root GameObjects, or
        /// components on them, across loads, and warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        public static Object FindObjectOfType(Type type) { return Engine.FindAll(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T)).Cast<T>().ToArray(); }

        /// <summary>A destroyed object equals null, so cached singletons find their successor.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>Active objects only; "a/b" names b under a.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, parts, parts.Length - 1));
        }

        static bool Matches(Transform t, string[] parts, int i)
        {
            return !(t is null) && t.gameObject.name == parts[i] && (i == 0 || Matches(t.parent, parts, i - 1));
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            List<GameObject> tree = transform.Tree().Select(t => t.gameObject).ToList();
            bool[] was = tree.Select(g => g.activeInHierarchy).ToArray();
            activeSelf = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (was[i] == tree[i].activeInHierarchy) continue;
                foreach (Component c in tree[i].components.ToList())
                {
                    if (value) Engine.Activate(c); else Engine.Deactivate(c);
                }
            }
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList()) Engine.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awake, started, enabledSent;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// Here an index out of range throws ArgumentOutOfRangeException from the list. Unity
        /// throws a UnityException instead.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>Finds a direct child by name, inactive ones too.</summary>
        public Transform Find(string childName) { return children.FirstOrDefault(c => c.gameObject.name == childName); }
        internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree())); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation(this, methodName, Engine.time + time)); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
        /// <summary>Runs to the first yield at once; null resumes next frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { Engine.Advance(this, routine); return new Coroutine(); }
    }

    public class ScriptableObject : Object { }
    public sealed class Coroutine { }
    public sealed class WaitForEndOfFrame { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Camera : Behaviour { }

    /// <summary>Records the volume and the clip played; no sound.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip playedClip { get; private set; }
        public void PlayOneShot(AudioClip clip) { playedClip = clip; }
    }

    /// <summary>
    /// The header text is dropped here. Unity keeps it in the attribute's header field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
}
