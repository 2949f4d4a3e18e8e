// Stand-in for the Unity engine's built-in components and assets. Nothing is drawn, played or
// simulated: each keeps the state the game sets so that a run can read it.
using System.Collections.Generic;

namespace UnityEngine {

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> parametros = new Dictionary<string, bool>();
        public float speed = 1;

        public void SetBool(string name, bool value) {
            parametros[name] = value;
        }

        // A trigger stays set: no state machine runs to consume it.
        public void SetTrigger(string name) {
            parametros[name] = true;
        }

        public bool GetBool(string name) {
            return parametros.TryGetValue(name, out bool valor) && valor;
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
        }

        public void Stop() {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component {
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
        }

        public void Stop() {
            isPlaying = false;
        }
    }

    public class Cloth : Component {
        public float clothSolverFrequency;
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Camera : Behaviour {
    }

    public class Texture : Object {
    }

    public class Sprite : Object {
    }

    public class Material : Object {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material() {
        }

        public Material(Material source) {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component {
        public Material[] materials = new Material[0];

        public Material material {
            // Gives back the stored material itself, unlike Unity, which hands each renderer its
            // own copy on first access.
            get { return materials[0]; }
            set { materials[0] = value; }
        }
    }

    public class Collider : Component {
        public Rigidbody attachedRigidbody {
            // Only the collider's own object is searched, while Unity also finds a Rigidbody on a
            // parent.
            get { return GetComponent<Rigidbody>(); }
        }
    }

    public struct ContactPoint {
        public Vector3 normal;

        public ContactPoint(Vector3 normal) {
            this.normal = normal;
        }
    }

    public class Collision {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        public Collision(GameObject gameObject, params ContactPoint[] contacts) {
            this.gameObject = gameObject;
            this.contacts = contacts;
        }
    }
}
