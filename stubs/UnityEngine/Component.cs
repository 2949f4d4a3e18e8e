// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines run by Engine).
using System.Collections;

namespace UnityEngine {

    public class Component : Object {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public T GetComponent<T>() {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() {
            return go.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        // Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine) {
            var c = new Coroutine(this, routine);
            Engine.routines.Add(c);
            c.Advance();
            return c;
        }

        // Stops every routine of this behaviour, the one running now included.
        public void StopAllCoroutines() {
            foreach (Coroutine c in Engine.routines) {
                if (c.owner == this) c.stopped = true;
            }
            Engine.routines.RemoveAll(c => c.owner == this);
        }
    }

    public sealed class Coroutine {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool stopped;
        internal int resumeFrame;
        internal double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Advance() {
            bool sigue = routine.MoveNext();
            if (stopped) return;
            if (!sigue) {
                stopped = true;
                Engine.routines.Remove(this);
                return;
            }
            resumeFrame = Engine.frame + 1;
            // Any yielded value other than WaitForSeconds, a yielded Coroutine included, resumes
            // next frame in this stub; Unity waits for a yielded Coroutine to finish.
            resumeTime = routine.Current is WaitForSeconds w ? Engine.now + w.seconds : 0;
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
