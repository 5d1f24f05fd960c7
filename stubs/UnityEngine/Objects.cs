// Stand-in for the Unity engine, not Unity's code: the objects, components and behaviours that the
// game's scripts use, written from how the scripts call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        internal virtual bool alive => !destroyed;

        /// <summary>
        /// False for null and, as in Unity, for an object once it is destroyed.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null && o.alive;

        /// <summary>
        /// Removes the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        /// <summary>
        /// Clones the GameObject with copies of its components, at its world position, under parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays) {
            var go = new GameObject(original.name + "(Clone)") { tag = original.tag };
            go.transform.at = original.transform.at;
            go.transform.parent = parent;
            foreach (var c in original.components.Skip(1)) go.Attach(c.Clone());
            return go;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>
        /// Makes an object of the loaded scene.
        /// </summary>
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c) {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            (c as MonoBehaviour)?.Send("Awake");
            return c;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool alive => gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// The first T on this object, else on its children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>() {
            T found = GetComponent<T>();
            foreach (var child in transform.children) {
                if (found == null) found = child.GetComponentInChildren<T>();
            }
            return found;
        }

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component {
        Vector3 scale = new Vector3(1, 1, 1);
        Transform holder;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 at;

        /// <summary>
        /// The world position; the screen shows where it is set, not each step of a Translate.
        /// </summary>
        public Vector3 position {
            get => at;
            set { at = value; Engine.Show($"{name} at {value}"); }
        }

        /// <summary>
        /// A scale of zero hides the object and all it holds, so the screen shows each change.
        /// </summary>
        public Vector3 localScale {
            get => scale;
            set { scale = value; Engine.Show($"{name} scale {value}"); }
        }

        public Transform parent {
            get => holder;
            set { holder?.children.Remove(this); holder = value; holder?.children.Add(this); }
        }

        public void Translate(Vector3 translation) => at += translation;
    }

    public class Behaviour : Component {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>
        /// Runs the coroutine to its first yield, then on as its waits end.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, steps = routine });

        public void Invoke(string methodName, float time) =>
            Engine.routines.Add(new Engine.Routine { owner = this, method = methodName, at = Time.time + time });

        /// <summary>
        /// Calls the method of that name, private ones too, as Unity calls Start, Update and the rest.
        /// </summary>
        internal void Send(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
