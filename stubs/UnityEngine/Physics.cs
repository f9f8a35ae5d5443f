// Stand-in for the Unity engine: plain physics. Colliders are axis-aligned boxes; bodies fall and
// move by their velocity each fixed step; touching pairs from different roots get trigger or
// collision messages, a moving body sweeping the whole step; rays and spheres test the boxes.
using System.Collections.Generic;

namespace UnityEngine {
    public class Collider : Component {
        public bool isTrigger;
        public bool enabled = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Rigidbody attachedRigidbody {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Only position and scale are used, and center is neither scaled nor rotated. Unity's
        /// bounds follow the box's rotation and transform the center as well.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool freezeRotation;
        public float mass = 1;
        /// <summary>
        /// Velocity changes at once by force times fixedDeltaTime over mass, whereas Unity applies
        /// the force during the next physics step.
        /// </summary>
        public void AddRelativeForce(Vector3 force) { velocity += transform.rotation * force * (Time.fixedDeltaTime / mass); }
    }

    public class Collision {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(long, long)> touching = new HashSet<(long, long)>();

        internal static void Reset() { touching = new HashSet<(long, long)>(); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in World.All<Collider>()) {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.bounds.IntersectRay(ray, out float distance) && distance <= maxDistance && (!found || distance < hitInfo.distance)) {
                    found = true;
                    hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = c };
                }
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in World.All<Collider>()) {
                Bounds b = c.bounds;
                Vector3 min = b.min, max = b.max;
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if (c.enabled && (nearest - position).sqrMagnitude <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }

        // When during the step (0 to 1) box a, moving by d relative to box b, first touches it; -1 if never.
        static float TouchTime(Bounds a, Bounds b, Vector3 d) {
            Vector3 start = a.center - d, min = b.min - a.extents, max = b.max + a.extents;
            float enter = 0, exit = 1;
            for (int i = 0; i < 3; i++) {
                float p = i == 0 ? start.x : i == 1 ? start.y : start.z;
                float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Mathf.Abs(v) < 1e-9f) {
                    if (p < lo || p > hi) return -1;
                    continue;
                }
                float t1 = (lo - p) / v, t2 = (hi - p) / v;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            return enter <= exit ? enter : -1;
        }

        static void Send(Collider to, string message, object argument) {
            Rigidbody body = to.attachedRigidbody;
            foreach (GameObject target in new[] { to.gameObject, body != null && body.gameObject != to.gameObject ? body.gameObject : null }) {
                if (target == null) continue;
                foreach (Component c in target.components.ToArray())
                    if (c is MonoBehaviour m && m.awoken && !m.destroyed) World.Call(m, message, argument);
            }
        }

        // One fixed step: bodies move, then the pairs that touch are told in the order they met.
        // A moving body that meets a solid collider without a body of its own stops there.
        internal static void Step(float dt) {
            Dictionary<Rigidbody, Vector3> moved = new Dictionary<Rigidbody, Vector3>();
            foreach (Rigidbody body in World.All<Rigidbody>()) {
                if (body.useGravity) body.velocity += gravity * dt;
                Vector3 d = body.velocity * dt;
                if (d.sqrMagnitude == 0) continue;
                body.transform.position += d;
                moved[body] = d;
            }
            List<Collider> colliders = new List<Collider>();
            foreach (Collider c in World.All<Collider>()) if (c.enabled) colliders.Add(c);
            List<(float t, Collider a, Collider b)> contacts = new List<(float, Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    // Pairs where neither collider has a Rigidbody still get messages in this
                    // stub. Unity sends trigger and collision messages only when at least one of
                    // the two has one.
                    if (a.transform.root == b.transform.root) continue;
                    float t = TouchTime(a.bounds, b.bounds, Moved(a, moved) - Moved(b, moved));
                    if (t >= 0) contacts.Add((t, a, b));
                }
            contacts.Sort((x, y) => x.t.CompareTo(y.t));
            HashSet<(long, long)> now = new HashSet<(long, long)>();
            HashSet<Rigidbody> stopped = new HashSet<Rigidbody>();
            foreach ((float t, Collider a, Collider b) in contacts) {
                Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                if ((bodyA != null && stopped.Contains(bodyA)) || (bodyB != null && stopped.Contains(bodyB))) continue;
                (long, long) key = (a.id, b.id);
                now.Add(key);
                bool isNew = !touching.Contains(key);
                if (a.isTrigger || b.isTrigger) {
                    string message = isNew ? "OnTriggerEnter" : "OnTriggerStay";
                    Send(a, message, b);
                    Send(b, message, a);
                } else if (isNew) {
                    Send(a, "OnCollisionEnter", new Collision { collider = b });
                    Send(b, "OnCollisionEnter", new Collision { collider = a });
                    foreach ((Rigidbody body, Rigidbody other) in new[] { (bodyA, bodyB), (bodyB, bodyA) })
                        if (body != null && other == null && moved.ContainsKey(body)) {
                            body.transform.position -= moved[body] * (1 - t);
                            body.velocity = Vector3.zero;
                            stopped.Add(body);
                        }
                }
            }
            touching = now;
        }

        static Vector3 Moved(Collider c, Dictionary<Rigidbody, Vector3> moved) {
            Rigidbody body = c.attachedRigidbody;
            return body != null && moved.TryGetValue(body, out Vector3 d) ? d : Vector3.zero;
        }
    }
}
