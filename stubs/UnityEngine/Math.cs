// Stand-in for the Unity engine (not Unity's code): vectors, rotations, maths, time, randomness and
// the log, written from what the game's scripts call.
using System;
using N = System.Numerics;

namespace UnityEngine {

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        internal float this[int axis] {
            // Any axis other than 0 or 1 reads and writes z here, whereas Unity's public indexer
            // throws for an index outside 0 to 2.
            get { return axis == 0 ? x : axis == 1 ? y : z; }
            set { if (axis == 0) x = value; else if (axis == 1) y = value; else z = value; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0f, 1f); }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta) {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDelta || m == 0 ? target : current + d / m * maxDelta;
        }

        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    // Unity's rotation maths is the usual quaternion algebra; System.Numerics does the work.
    public struct Quaternion {
        public float x, y, z, w;

        Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        N.Quaternion Q { get { return new N.Quaternion(x, y, z, w); } }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        // Unity turns z, then x, then y: the same order as yaw (y), pitch (x), roll (z).
        public static Quaternion Euler(Vector3 e) {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y / Mathf.Rad2Deg, e.x / Mathf.Rad2Deg, e.z / Mathf.Rad2Deg));
        }

        public static Quaternion LookRotation(Vector3 forward) {
            float flat = (float)Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
            return Euler(new Vector3(-Mathf.Atan2(forward.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0));
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Lerp(a.Q, b.Q, Mathf.Clamp(t, 0f, 1f))); }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Slerp(a.Q, b.Q, Mathf.Clamp(t, 0f, 1f))); }
        public static Quaternion Inverse(Quaternion q) { return new Quaternion(N.Quaternion.Inverse(q.Q)); }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.Q * b.Q); }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.Q);
            return new Vector3(r.X, r.Y, r.Z);
        }
    }

    public static class Mathf {
        public const float Rad2Deg = 57.29578f;
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
        public static float MoveTowards(float current, float target, float maxDelta) { return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta; }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }

    public static class Random {
        static System.Random rng = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>
    /// This stub holds no alpha, unlike Unity's Color, whose red and green constants have alpha 1.
    /// </summary>
    public struct Color {
        public float r, g, b;
        public static Color red { get { return new Color { r = 1 }; } }
        public static Color green { get { return new Color { g = 1 }; } }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception); }
        /// <summary>
        /// Draws nothing in this stub, while Unity draws the line in the Scene view for the given
        /// duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
