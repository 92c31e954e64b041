// Stand-in for Unity's engine (UnityEngine): objects, game objects and components, written from
// what the game's scripts call. Nothing is rendered; PlayerLoop runs the messages.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Game objects hold their components in a list, Transform first, and pass each new behaviour,
    /// activation and destroy to PlayerLoop, which runs Awake, OnEnable and the coroutines.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>False for null and for destroyed objects.</summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Copies a game object with its children and components; the copy wakes at once.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // A Component raises InvalidCastException here; Unity would clone its object and
            // return the copied component.
            GameObject copy = null;
            PlayerLoop.Build(() =>
            {
                copy = Copy((GameObject)original, null);
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            });
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components)
            {
                if (!(component is Transform))
                    copy.Attach(component.CopyFor(copy));
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>Destroys a game object, with all under it, at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A Component raises InvalidCastException, though Unity destroys just that component;
            // no OnDisable or OnDestroy is sent, unlike Unity.
            PlayerLoop.Destroy((GameObject)obj);
        }

        /// <summary>Keeps the object's root, and all under it, through later scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var transform = target is GameObject go ? go.transform : ((Component)target).transform;
            transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            components.Add(transform);
            transform.gameObject = this;
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Wakes (Awake, OnEnable) or sends OnDisable to what this change turns on or off.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeSelf = value;
            if (parentActive)
                PlayerLoop.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                PlayerLoop.Added(behaviour);
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the named method on every MonoBehaviour of the object, as NGUI and the host do.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                    received |= PlayerLoop.Send(behaviour, methodName, value);
            }
            // With no receiver this throws, where Unity's default only logs an error.
            if (!received)
                throw new System.MissingMethodException(name + " has no receiver for " + methodName);
        }

        /// <summary>The earliest created active object of that name; "A/B" is a B whose parent is A.</summary>
        public static GameObject Find(string name)
        {
            return PlayerLoop.Find(name, true);
        }

        public static GameObject FindWithTag(string tag)
        {
            return PlayerLoop.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Animation animation => GetComponent<Animation>();

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyFor(GameObject owner)
        {
            // MemberwiseClone copies fields as they are, so a field that pointed at a component or
            // object of the original still points there in the copy; Unity instead remaps such
            // references into the clone.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component CopyFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyFor(owner);
            copy.awoken = copy.started = false;
            return copy;
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeAfter(methodName, time));
        }

        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            PlayerLoop.Send(this, methodName, null);
        }

        /// <summary>Runs the routine to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.Start(new Coroutine { owner = this, routine = routine });
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)PlayerLoop.Method(GetType(), methodName).Invoke(this, null);
            return PlayerLoop.Start(new Coroutine { owner = this, routine = routine, name = methodName });
        }

        /// <summary>Stops the coroutines this behaviour started under that name.</summary>
        public void StopCoroutine(string methodName)
        {
            PlayerLoop.Stop(this, methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal int resumeFrame;
        internal double resumeTime;
        internal bool endOfFrame;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class HideInInspector : System.Attribute
    {
    }
}
