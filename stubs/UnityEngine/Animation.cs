// Stand-in for the Unity engine (not Unity's code): animator, curves, audio, rigidbody and nav agent,
// written from what the game's scripts call. No controller asset: the scene plays the states.
using System.Collections.Generic;

namespace UnityEngine {

    public struct AnimatorStateInfo {
        public int fullPathHash;
        public float normalizedTime;
        public float length;
    }

    public class Animator : Component {
        int state;
        float time;
        Dictionary<string, float> values = new Dictionary<string, float>();

        // Without a time, a state that already plays goes on from where it is.
        public void Play(string stateName) {
            if (state != StringToHash("Base Layer." + stateName)) Play(stateName, 0, 0);
        }

        public void Play(string stateName, int layer, float normalizedTime) {
            state = StringToHash("Base Layer." + stateName);
            time = normalizedTime;
        }

        // Every state lasts 1 s.
        internal void Tick() { time += Time.deltaTime; }

        /// <summary>
        /// The layer index is ignored in this stub, unlike Unity, which reads the state of the
        /// given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            return new AnimatorStateInfo { fullPathHash = state, normalizedTime = time, length = 1 };
        }

        public void SetInteger(string name, int value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
        public float GetFloat(string name) { float v; values.TryGetValue(name, out v); return v; }

        /// <summary>
        /// This stub uses the .NET string hash rather than Unity's own hash, so the numbers differ
        /// from Unity's.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }
    }

    public struct Keyframe {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Linear between keys, clamped at both ends.
    public class AnimationCurve {
        Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time) {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++) {
                if (time <= keys[i].time) {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class AnimationClip : Object { }

    public class AudioClip : Object {
        public float length;
    }

    public class AudioSource : Component {
        public AudioClip clip;
        float end = -1;

        public void Play() { end = Time.time + clip.length; }
        public bool isPlaying { get { return Time.time < end; } }
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Holds velocities; mass 1. It moves nothing itself.
    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
    }

    public class NavMeshAgent : Component {
        public Vector3 destination;

        /// <summary>
        /// This stub always returns true and moves nothing, unlike Unity, whose agent then walks
        /// its object toward the destination.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }
}
