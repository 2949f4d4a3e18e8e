// Stand-in for the Unity engine (UnityEngine.GameObject): components, activity, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool persistent;
        internal bool destroyed;

        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false, true) {
        }

        // A RectTransform among the types replaces the Transform, as for a UI object.
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, true) {
            foreach (Type t in components) {
                if (t != typeof(RectTransform)) AddComponent(t);
            }
        }

        internal GameObject(string name, bool rect, bool enEscena) {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            if (enEscena) Engine.AddRoot(this);
        }

        public bool activeInHierarchy {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    if (!t.gameObject.activeSelf) return false;
                }
                return true;
            }
        }

        internal bool InScene {
            get {
                GameObject raiz = transform.root.gameObject;
                return raiz.inScene && !raiz.destroyed;
            }
        }

        public void SetActive(bool value) {
            // Only the flag changes: Awake waits for the next Engine.Step and no OnEnable or
            // OnDisable runs, whereas Unity calls them at once.
            activeSelf = value;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T t) return t;
            }
            return default(T);
        }

        // Itself first, then its children, depth first.
        public T GetComponentInChildren<T>() {
            T propio = GetComponent<T>();
            if (propio != null) return propio;
            // Inactive children are searched too, unlike Unity, which skips inactive objects by
            // default.
            foreach (Transform hijo in transform.children) {
                T encontrado = hijo.gameObject.GetComponentInChildren<T>();
                if (encontrado != null) return encontrado;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type) {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Register(mb);
            return c;
        }

        // Calls that method, private too, on each of the object's behaviours.
        public void SendMessage(string methodName, object value) {
            foreach (Component c in components.ToArray()) {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A behaviour without the method is skipped silently, even when none has it,
                // unlike Unity's default, which logs an error.
                if (m == null) continue;
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }

        // Active objects in the open scene only, at any depth; prefabs are never found.
        public static GameObject Find(string name) {
            foreach (GameObject raiz in Engine.roots) {
                GameObject encontrado = Buscar(raiz, name);
                if (encontrado != null) return encontrado;
            }
            return null;
        }

        static GameObject Buscar(GameObject go, string name) {
            if (!go.activeSelf) return null;
            if (go.name == name) return go;
            foreach (Transform hijo in go.transform.children) {
                GameObject encontrado = Buscar(hijo.gameObject, name);
                if (encontrado != null) return encontrado;
            }
            return null;
        }
    }
}
