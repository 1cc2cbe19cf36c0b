// Stand-in for the Unity engine (not Unity's code): physics on axis-aligned boxes, written from what the
// game's scripts call: the character controller's sweep, ray and sphere casts, trigger and collision
// messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public struct RaycastHit {
        public Collider collider;
        public float distance;
        public Vector3 normal;
        public Vector3 point;
    }

    public struct ContactPoint {
        public Vector3 point;
    }

    public class Collision {
        public GameObject gameObject;
        public ContactPoint[] contacts;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class ControllerColliderHit {
        public GameObject gameObject;
        public Vector3 normal;
    }

    // A box: position + center ± size / 2.
    public class Collider : Component {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        /// <summary>
        /// Bounds come from position, center and size alone, so rotation and scale are ignored,
        /// unlike Unity's BoxCollider, whose box turns and scales with its transform.
        /// </summary>
        internal Vector3 min { get { return transform.position + center - size / 2; } }
        internal Vector3 max { get { return transform.position + center + size / 2; } }
    }

    public class CharacterController : Collider {

        // Moves one axis at a time (height first), stopping at the first solid collider outside its own
        // root, so it slides along what it meets and can't pass through it however far it moves.
        public void Move(Vector3 motion) {
            // Unity's CharacterController is a capsule with step offset, slope limit and skin
            // width, and its Move returns CollisionFlags; this one is a box that climbs no steps
            // and returns nothing.
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            foreach (int a in new[] { 1, 0, 2 }) {
                float m = motion[a];
                if (m == 0) continue;
                Collider blocker = null;
                Vector3 lo = min, hi = max;
                foreach (Collider c in Engine.Active<Collider>()) {
                    if (c.isTrigger || c.transform.root == transform.root) continue;
                    Vector3 olo = c.min, ohi = c.max;
                    bool across = true;
                    for (int b = 0; b < 3; b++) {
                        if (b != a && (lo[b] >= ohi[b] - Physics.Eps || hi[b] <= olo[b] + Physics.Eps)) across = false;
                    }
                    float room = m > 0 ? olo[a] - hi[a] : ohi[a] - lo[a];
                    if (across && (m > 0 ? room > -Physics.Eps && room < m : room < Physics.Eps && room > m)) {
                        m = room;
                        blocker = c;
                    }
                }
                Vector3 pos = transform.position;
                pos[a] += m;
                transform.position = pos;
                if (blocker != null) {
                    Vector3 normal = Vector3.zero;
                    normal[a] = motion[a] > 0 ? -1 : 1;
                    hits.Add(new ControllerColliderHit { gameObject = blocker.gameObject, normal = normal });
                }
            }
            foreach (ControllerColliderHit hit in hits) Engine.Send(new[] { gameObject }, "OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static class Physics {
        internal const float Eps = 1e-3f;
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Reset() { touching.Clear(); }

        // Nearest hit; a collider the ray starts inside is skipped. By default layer 2, Ignore Raycast, is.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~(1 << 2)) {
            hitInfo = new RaycastHit();
            bool found = false;
            Vector3 d = direction.normalized;
            foreach (Collider c in Engine.Active<Collider>()) {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 lo = c.min, hi = c.max;
                float near = float.MinValue, far = float.MaxValue;
                int axis = 0;
                for (int a = 0; a < 3; a++) {
                    if (Math.Abs(d[a]) < 1e-6f) {
                        if (origin[a] < lo[a] || origin[a] > hi[a]) far = float.MinValue;
                        continue;
                    }
                    float t1 = (lo[a] - origin[a]) / d[a], t2 = (hi[a] - origin[a]) / d[a];
                    if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = a; }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near < -Eps || near > maxDistance) continue;
                near = Math.Max(near, 0);
                if (found && near >= hitInfo.distance) continue;
                Vector3 normal = Vector3.zero;
                normal[axis] = d[axis] > 0 ? -1 : 1;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near, normal = normal };
                found = true;
            }
            return found;
        }

        // Every collider within radius of the swept segment.
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) {
            // Hits here keep a zero normal, whereas Unity fills in the surface normal of each
            // sphere-cast hit.
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Engine.Active<Collider>()) {
                // The distance to a box is convex along the segment: a ternary search finds its least.
                float a = 0, b = maxDistance;
                for (int i = 0; i < 40; i++) {
                    float m1 = a + (b - a) / 3, m2 = b - (b - a) / 3;
                    if (Distance(c, origin + d * m1) < Distance(c, origin + d * m2)) b = m2; else a = m1;
                }
                if (Distance(c, origin + d * a) <= radius) hits.Add(new RaycastHit { collider = c, distance = a, point = origin + d * a });
            }
            return hits.ToArray();
        }

        static float Distance(Collider c, Vector3 p) {
            Vector3 lo = c.min, hi = c.max, gap = Vector3.zero;
            for (int a = 0; a < 3; a++) gap[a] = Math.Max(Math.Max(lo[a] - p[a], p[a] - hi[a]), 0);
            return gap.magnitude;
        }

        // Pairs of touching colliders from different roots: with a trigger, OnTriggerEnter/Stay/Exit to
        // both; else, where either has a Rigidbody, OnCollisionEnter to both when they start to touch.
        internal static void Step() {
            // Trigger messages here need no Rigidbody on either collider, and OnCollisionStay and
            // OnCollisionExit are never sent; Unity needs a Rigidbody or CharacterController on
            // one of the pair for trigger messages and sends all three collision messages.
            List<Collider> all = Engine.Active<Collider>();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++) {
                for (int j = i + 1; j < all.Count; j++) {
                    Collider a = all[i], b = all[j];
                    Vector3 alo = a.min, ahi = a.max, blo = b.min, bhi = b.max;
                    bool touch = a.transform.root != b.transform.root;
                    for (int k = 0; k < 3; k++) touch &= alo[k] <= bhi[k] + Eps && blo[k] <= ahi[k] + Eps;
                    if (!touch) continue;
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
                    now.Add(pair);
                    bool enter = !touching.Contains(pair);
                    if (a.isTrigger || b.isTrigger) {
                        Both(pair, enter ? "OnTriggerEnter" : "OnTriggerStay", b, a);
                    } else if (enter && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)) {
                        Vector3 point = Vector3.zero;
                        for (int k = 0; k < 3; k++) point[k] = (Math.Max(alo[k], blo[k]) + Math.Min(ahi[k], bhi[k])) / 2;
                        ContactPoint[] contacts = { new ContactPoint { point = point } };
                        Both(pair, "OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = contacts },
                            new Collision { gameObject = a.gameObject, contacts = contacts });
                    }
                }
            }
            foreach (KeyValuePair<Collider, Collider> pair in touching) {
                if (!now.Contains(pair) && (pair.Key.isTrigger || pair.Value.isTrigger)) Both(pair, "OnTriggerExit", pair.Value, pair.Key);
            }
            touching = now;
        }

        static void Both(KeyValuePair<Collider, Collider> pair, string message, object toFirst, object toSecond) {
            Engine.Send(new[] { pair.Key.gameObject }, message, toFirst, SendMessageOptions.DontRequireReceiver);
            Engine.Send(new[] { pair.Value.gameObject }, message, toSecond, SendMessageOptions.DontRequireReceiver);
        }
    }
}
