// Stand-in for the Unity engine's player loop (not Unity's code; Unity has none public): it holds the
// scene and runs its frames for the example and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public static class Engine {
        internal class Timer {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float at, rate;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static int frame;

        // An empty scene at time 0.
        public static void Reset() {
            objects.Clear();
            timers.Clear();
            doomed.Clear();
            Physics.Reset();
            frame = 0;
            Time.time = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
        }

        public static void Run(float seconds) {
            for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Step();
        }

        // One frame of 0.02 s × timeScale.
        public static void Step() {
            frame++;
            // deltaTime is fixed at 0.02 times timeScale here, unlike Unity's measured frame time.
            // FixedUpdate also runs once a frame here, while Unity runs it zero or more times a
            // frame on its own fixed step.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            for (List<MonoBehaviour> fresh = Behaviours(false); fresh.Count > 0; fresh = Behaviours(false)) {
                foreach (MonoBehaviour b in fresh) {
                    b.started = true;
                    IEnumerator routine = b.Call("Start") as IEnumerator;
                    if (routine != null) Resume(new Timer { owner = b, routine = routine });
                }
            }
            if (Time.timeScale > 0) Message("FixedUpdate");
            Physics.Step();
            Message("Update");
            foreach (Timer t in timers.ToList()) {
                if (t.frame == frame || Time.time < t.at - 1e-4f) continue;
                if (t.owner == null) timers.Remove(t);
                else if (t.routine != null) Resume(t);
                else {
                    t.owner.Call(t.method);
                    if (t.rate > 0) t.at += t.rate; else timers.Remove(t);
                }
            }
            foreach (Animator a in Active<Animator>()) a.Tick();
            Message("LateUpdate");
            foreach (KeyValuePair<Object, float> d in doomed.ToList()) {
                if (d.Value > Time.time + 1e-4f) continue;
                doomed.Remove(d);
                if (d.Key != null) Object.Kill(d.Key);
            }
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its seconds.
        static void Resume(Timer t) {
            timers.Remove(t);
            if (!t.routine.MoveNext()) return;
            WaitForSeconds wait = t.routine.Current as WaitForSeconds;
            t.at = Time.time + (wait == null ? 0 : wait.seconds);
            t.frame = frame;
            timers.Add(t);
        }

        // The components of type T on the scene's active objects.
        internal static List<T> Active<T>() {
            return objects.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        static List<MonoBehaviour> Behaviours(bool started) {
            return Active<MonoBehaviour>().Where(b => b.started == started).ToList();
        }

        static void Message(string name) {
            foreach (MonoBehaviour b in Behaviours(true)) {
                if (b != null && b.gameObject.active) b.Call(name);
            }
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options) {
            bool received = false;
            foreach (GameObject g in targets.Where(g => g.active).ToList()) {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
                    if (b != null && b.Call(name, value) != MonoBehaviour.NoReceiver) received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
