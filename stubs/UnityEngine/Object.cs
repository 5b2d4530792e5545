// Stand-in for the Unity engine, which can't run here: objects, components and scripts, with only the
// members that the game's scripts and the example host call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the object with its components (not its children) as a root object.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(false);
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Children are not copied, and each copied script keeps references to the original's
            // objects. Unity copies the whole hierarchy and repoints references inside it to the
            // copies.
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                    copy.components.Add(c.CopyTo(copy));
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static void Destroy(GameObject obj, float t)
        {
            PlayerLoop.destroys.Add((obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in PlayerLoop.live)
            {
                // Only the object's own active flag is checked here; Unity also skips objects
                // whose parent is inactive.
                if (!g.activeSelf)
                    continue;
                foreach (Component c in g.components)
                {
                    if (c is T t)
                        found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.live.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>
        /// The first activation wakes the scripts that were added while the object was inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                // Only this object's own scripts get Awake here; Unity also wakes active children
                // and calls OnEnable on every activation.
                foreach (Component c in components.ToArray())
                    (c as MonoBehaviour)?.Wake();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                    return t;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (active)
                (c as MonoBehaviour)?.Wake();
            return c;
        }

        /// <summary>
        /// Calls the method of that name, private too, on every script of the object that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A name that no script has does nothing in this stub; Unity's default SendMessage
            // logs an error when there is no receiver.
            foreach (Component c in components.ToArray())
                (c as MonoBehaviour)?.Call(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                (c as MonoBehaviour)?.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        private Transform parent_;

        /// <summary>
        /// Setting the parent keeps the world position; the child then moves and turns with it.
        /// </summary>
        public Transform parent
        {
            get { return parent_; }
            set
            {
                Vector3 p = position;
                parent_ = value;
                position = p;
            }
        }

        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition; }
            set { localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position); }
        }
    }

    public class MonoBehaviour : Component
    {
        private bool awoken;
        internal bool started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add((this, methodName, Time.time + time));
        }

        /// <summary>
        /// Calls this script's method of that name that takes these arguments, if it has one.
        /// </summary>
        internal void Call(string method, params object[] args)
        {
            for (System.Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == args.Length)
                    {
                        m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
                        return;
                    }
                }
            }
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour c = (MonoBehaviour)base.CopyTo(owner);
            c.awoken = false;
            c.started = false;
            return c;
        }
    }
}
