// Stand-in for the Unity engine's player loop. Not engine API: the host (the example, the tests)
// drives the frames with it. Time is simulated, never the wall clock.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public static class Engine {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        internal static double now;
        internal static string sceneName = "";

        // An empty world: no objects, no routines, time at zero.
        public static void Reset() {
            roots = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            routines = new List<Coroutine>();
            keysDown.Clear();
            keysPressed.Clear();
            frame = 0;
            now = 0;
            sceneName = "";
        }

        // Takes the object out of the scene: a prefab, an asset that only its copies bring in.
        public static void MakePrefab(GameObject prefab) {
            roots.Remove(prefab);
            prefab.inScene = false;
        }

        // The key reads as pressed down in the next frame only.
        public static void PressKey(KeyCode key) {
            keysPressed.Add(key);
        }

        // One frame: Awake for new behaviours, Start before their first Update, Update, then the coroutines.
        public static void Step(float deltaTime) {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            List<MonoBehaviour> lista = behaviours;
            for (int i = 0; i < lista.Count; i++) {
                MonoBehaviour b = lista[i];
                if (!b.awoken && Vivo(b)) {
                    b.awoken = true;
                    Llamar(b, "Awake");
                }
            }
            lista = behaviours;
            for (int i = 0; i < lista.Count; i++) {
                MonoBehaviour b = lista[i];
                if (b.awoken && !b.started && b.enabled && Vivo(b)) {
                    b.started = true;
                    Llamar(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (b.started && b.enabled && Vivo(b)) Llamar(b, "Update");
            }
            foreach (Coroutine c in routines.ToArray()) {
                if (!c.stopped && c.owner.gameObject.InScene && c.resumeFrame <= frame && now >= c.resumeTime - 1e-6) c.Advance();
            }
            keysDown.Clear();
        }

        // Frames of deltaTime seconds until the condition holds; false if it did not within the time given.
        public static bool RunUntil(Func<bool> condition, float maxSeconds, float deltaTime = 0.02f) {
            double fin = now + maxSeconds;
            while (!condition()) {
                if (now >= fin) return false;
                Step(deltaTime);
            }
            return true;
        }

        public static void Run(float seconds, float deltaTime = 0.02f) {
            double fin = now + seconds - 1e-6;
            while (now < fin) Step(deltaTime);
        }

        internal static void AddRoot(GameObject go) {
            go.inScene = true;
            roots.Add(go);
        }

        internal static void Register(MonoBehaviour b) {
            behaviours.Add(b);
        }

        // The objects of the open scene are gone, but those passed to DontDestroyOnLoad.
        internal static void LoadScene(string name) {
            foreach (GameObject raiz in roots) {
                if (!raiz.persistent) raiz.destroyed = true;
            }
            roots = roots.FindAll(r => r.persistent);
            behaviours = behaviours.FindAll(b => b.gameObject.InScene);
            routines.RemoveAll(c => !c.owner.gameObject.InScene);
            sceneName = name;
        }

        static bool Vivo(MonoBehaviour b) {
            return b.gameObject.InScene && b.gameObject.activeInHierarchy;
        }

        static void Llamar(MonoBehaviour b, string nombre) {
            var clave = (b.GetType(), nombre);
            if (!metodos.TryGetValue(clave, out MethodInfo m)) {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    m = t.GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                metodos[clave] = m;
            }
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
