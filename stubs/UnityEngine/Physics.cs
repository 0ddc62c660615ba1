// Stand-in for UnityEngine's physics (the engine cannot be had): box colliders in world space, raycasts, trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform
        {
            // This stub always gives the hit collider's own transform. Unity gives the transform
            // of the collider's attached Rigidbody when there is one.
            get { return collider != null ? collider.transform : null; }
        }
    }

    public struct LayerMask
    {
        // The engine's layers and the project's own (13 is the HUD layer HUDPanel casts against).
        private static readonly string[] Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "",
            "GUI", "Satellite", "", "", "", "HUD"
        };

        /// <summary>
        /// Only the names in the fixed table above are known here, and any other name gives -1.
        /// Unity reads layer names from the project's layer settings.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Names, layerName);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // World-space ray test; distance from the ray's origin, which must lie outside the shape.
        internal virtual bool Hit(Ray ray, out float distance)
        {
            distance = 0f;
            return false;
        }

        // World-space axis-aligned box around the shape.
        internal virtual void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        // The rigidbody on this object or the nearest parent.
        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        internal bool Live
        {
            get { return this != null && enabled && gameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        // The box in world space: its centre, its three unit axes and half-extents along them.
        private void Oriented(out Vector3 c, out Vector3[] axes, out float[] half)
        {
            Quaternion rot = transform.rotation;
            Vector3 scale = transform.lossyScale;
            c = transform.position + rot * Vector3.Scale(center, scale);
            axes = new[] { rot * Vector3.right, rot * Vector3.up, rot * Vector3.forward };
            half = new[]
            {
                Math.Abs(size.x * scale.x) * 0.5f,
                Math.Abs(size.y * scale.y) * 0.5f,
                Math.Abs(size.z * scale.z) * 0.5f
            };
        }

        // Slab test in the box's own axes.
        internal override bool Hit(Ray ray, out float distance)
        {
            Vector3 c;
            Vector3[] axes;
            float[] half;
            Oriented(out c, out axes, out half);
            // A box with no extent takes no hit; a flat one (no depth, as 2D colliders have) does.
            if (half[0] == 0f && half[1] == 0f && half[2] == 0f)
            {
                distance = 0f;
                return false;
            }
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(ray.origin - c, axes[i]);
                float d = Vector3.Dot(ray.direction, axes[i]);
                if (Math.Abs(d) < 1e-7f)
                {
                    if (Math.Abs(o) > half[i])
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (-half[i] - o) / d, t2 = (half[i] - o) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            distance = enter;
            return enter <= exit && enter >= 0f;
        }

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c;
            Vector3[] axes;
            float[] half;
            Oriented(out c, out axes, out half);
            var e = new float[3];
            for (int i = 0; i < 3; i++)
            {
                Vector3 a = axes[i];
                e[0] += Math.Abs(a.x) * half[i];
                e[1] += Math.Abs(a.y) * half[i];
                e[2] += Math.Abs(a.z) * half[i];
            }
            min = new Vector3(c.x - e[0], c.y - e[1], c.z - e[2]);
            max = new Vector3(c.x + e[0], c.y + e[1], c.z + e[2]);
        }
    }

    // No motion is simulated: the project's bodies are kinematic or gravity-free. A body makes its
    // colliders report triggers and collisions.
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
    }

    public class Collision
    {
        public Collider collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // Pairs touching at the last step, and whether the pair is a trigger contact.
        private static Dictionary<KeyValuePair<Collider, Collider>, bool> _contacts = new Dictionary<KeyValuePair<Collider, Collider>, bool>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(ray, distance, layerMask))
            {
                if (!found || hit.distance < hitInfo.distance)
                    hitInfo = hit;
                found = true;
            }
            return found;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(new Ray(origin, direction), distance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider col in LiveColliders())
            {
                float d;
                if ((layerMask & (1 << col.gameObject.layer)) != 0 && col.Hit(ray, out d) && d <= distance)
                    hits.Add(new RaycastHit { collider = col, distance = d, point = ray.origin + ray.direction * d });
            }
            return hits.ToArray();
        }

        private static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                var col = (Collider)o;
                if (col.Live)
                    list.Add(col);
            }
            return list;
        }

        // One physics step: overlapping world boxes where a body is involved send
        // OnTriggerEnter/Stay/Exit (either is a trigger) or OnCollisionEnter/Stay/Exit (a body that
        // is not kinematic). A collider that is gone or disabled leaves without an exit message.
        public static void Step()
        {
            List<Collider> cols = LiveColliders();
            var min = new Vector3[cols.Count];
            var max = new Vector3[cols.Count];
            var bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                cols[i].WorldBox(out min[i], out max[i]);
                bodies[i] = cols[i].Body;
            }
            var now = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody a = bodies[i], b = bodies[j];
                    if ((a == null && b == null) || a == b)
                        continue;
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    if (!trigger && (a == null || a.isKinematic) && (b == null || b.isKinematic))
                        continue;
                    if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y
                        || min[i].z > max[j].z || min[j].z > max[i].z)
                        continue;
                    now[new KeyValuePair<Collider, Collider>(cols[i], cols[j])] = trigger;
                }
            }
            var old = _contacts;
            _contacts = now;
            foreach (var pair in now)
                Contact(pair.Key, pair.Value, old.ContainsKey(pair.Key) ? "Stay" : "Enter");
            foreach (var pair in old)
                if (!now.ContainsKey(pair.Key) && pair.Key.Key.Live && pair.Key.Value.Live)
                    Contact(pair.Key, pair.Value, "Exit");
        }

        private static void Contact(KeyValuePair<Collider, Collider> pair, bool trigger, string phase)
        {
            Send(pair.Key, pair.Value, trigger, phase);
            Send(pair.Value, pair.Key, trigger, phase);
        }

        // Tells the collider's object about the other one, unless a receiver took either away.
        private static void Send(Collider to, Collider other, bool trigger, string phase)
        {
            if (!to.Live || !other.Live)
                return;
            if (trigger)
                to.gameObject.SendMessage("OnTrigger" + phase, other, SendMessageOptions.DontRequireReceiver);
            else
                to.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = other }, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Reset()
        {
            _contacts.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
        }
    }
}
