// Stand-in for the Unity engine: Transform and RectTransform (positions add up along the parents).
using System.Collections.Generic;

namespace UnityEngine {

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform padre;

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            get { return padre == null ? localPosition : padre.position + localPosition; }
            set { localPosition = padre == null ? value : value - padre.position; }
        }

        // Setting it moves the object under the new parent and keeps its place in the world.
        public Transform parent {
            get { return padre; }
            set {
                Vector3 mundo = position;
                Attach(value);
                position = mundo;
            }
        }

        public Transform root {
            get { return padre == null ? this : padre.root; }
        }

        public int childCount {
            get { return children.Count; }
        }

        // Direct child by name; the engine's old name of Find.
        public Transform FindChild(string name) {
            foreach (Transform hijo in children) {
                if (hijo.gameObject.name == name) return hijo;
            }
            return null;
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        internal void Attach(Transform nuevo) {
            if (padre != null) {
                padre.children.Remove(this);
            } else {
                Engine.roots.Remove(gameObject);
            }
            padre = nuevo;
            if (nuevo != null) {
                nuevo.children.Add(this);
            } else if (gameObject.inScene) {
                Engine.roots.Add(gameObject);
            }
        }
    }

    public class RectTransform : Transform {
    }
}
