// Stands in for the Unity engine: objects, components and messages, as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool alive => !destroyed;

        public static implicit operator bool(Object o) => (object)o != null && o.alive;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be cloned here, and a component fails the cast, whereas Unity
        /// clones that component's object and returns the copy's component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            ((GameObject)original).Clone(null, position, rotation);

        /// <summary>
        /// Destruction takes effect at once for the object and its descendants, while Unity waits
        /// until the end of the frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            foreach (GameObject each in gameObject.Descendants().ToList())
            {
                each.destroyed = true;
                Engine.objects.Remove(each);
            }
        }

        public static void DontDestroyOnLoad(GameObject o) => o.kept = true;
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Includes inactive descendants, whereas Unity's call without arguments leaves them out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Descendants().SelectMany(o => o.components.OfType<T>()).ToArray();

        // Calls the method on each component that has it; an IEnumerator result runs as a coroutine.
        // As in the engine, a message that no component receives is reported unless the caller allows it.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                received |= behaviour.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal IEnumerable<GameObject> Descendants() =>
            new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Descendants()));

        /// <summary>
        /// Awake runs at once even when the object is inactive, while Unity waits until the object
        /// is first active.
        /// </summary>
        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
        }

        internal GameObject Clone(Transform parent, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag };
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform, position + (child.position - transform.position), child.rotation);
            // Copies are shallow: a field pointing into the original still does, whereas Unity
            // redirects such references to the clone.
            foreach (Component component in components.Where(c => !(c is Transform)))
                copy.Attach(component.Copy());
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool alive => gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform part = transform; part != null; part = part.parent)
                if (part.GetComponent<T>() != null)
                    return part.GetComponent<T>();
            return default;
        }

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// This is a plain field, so moving a parent leaves its children in place, whereas in Unity
        /// a child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;

        public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }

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

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);

        public static void print(object message) => Debug.Log(message);

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }

        // The engine's messages: the method is called with the value when it takes one.
        // Returns whether the component has the method.
        internal bool Call(string method, object value = null)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
                return false;
            try
            {
                object result = info.Invoke(this, info.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine)
                    StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }

    public class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        Coroutine waitingFor;
        float waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Step();
            if (!done)
                Engine.coroutines.Add(this);
        }

        // Runs to the next yield, unless what it waits for is not over; it ends with its object.
        internal void Step()
        {
            // Only destruction of the owner ends a coroutine here, while in Unity deactivating its
            // object stops it too.
            if (!owner)
                done = true;
            if (done || (waitingFor != null && !waitingFor.done) || Time.time < waitUntil)
                return;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                done = true;
            }
            waitingFor = done ? null : routine.Current as Coroutine;
            waitUntil = !done && routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
