// Stand-in for Unity's physics queries: colliders are boxes (oriented with their transform); rays test them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public class Collider : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // The collider's box in the transform's local space.
        internal virtual Bounds LocalBox
        {
            get { return new Bounds(Vector3.zero, Vector3.one); }
        }

        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBox;
                Vector3 mn = local.min;
                Vector3 mx = local.max;
                Bounds b = new Bounds(transform.TransformPoint(mn), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 c = new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z);
                    b.Encapsulate(transform.TransformPoint(c));
                }
                return b;
            }
        }

        public Vector3 ClosestPoint(Vector3 position)
        {
            return bounds.ClosestPoint(position);
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Bounds box = LocalBox;
            Vector3 lo = box.min;
            Vector3 hi = box.max;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    axis = i;
                }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax)
                {
                    return false;
                }
            }
            // As in Unity, a ray that starts inside a collider does not hit it.
            if (tmin < 0f || tmin > maxDistance || axis < 0)
            {
                return false;
            }
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0f ? -1f : 1f;
            hitInfo.m_Collider = this;
            hitInfo.distance = tmin;
            hitInfo.point = ray.GetPoint(tmin);
            hitInfo.normal = t.TransformDirection(n).normalized;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds LocalBox
        {
            get { return new Bounds(center, size); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Bounds LocalBox
        {
            get { return new Bounds(center, Vector3.one * (radius * 2f)); }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override Bounds LocalBox
        {
            get
            {
                Vector3 s = Vector3.one * (radius * 2f);
                s[direction] = Math.Max(height, radius * 2f);
                return new Bounds(center, s);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;

        internal override Bounds LocalBox
        {
            get
            {
                if (sharedMesh == null || sharedMesh.vertexCount == 0)
                {
                    return new Bounds(Vector3.zero, Vector3.one);
                }
                sharedMesh.RecalculateBounds();
                return sharedMesh.bounds;
            }
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public float slopeLimit = 45f;
        public float stepOffset = 0.3f;
        public float skinWidth = 0.08f;
        public bool detectCollisions = true;
        private bool grounded;
        private Vector3 lastVelocity;

        internal override Bounds LocalBox
        {
            get { return new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); }
        }

        public bool isGrounded
        {
            get { return grounded; }
        }

        public Vector3 velocity
        {
            get { return lastVelocity; }
        }

        public CollisionFlags collisionFlags { get; private set; }

        // Moves by motion; a downward move stops on the first collider below (then the controller is grounded).
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 pos = start + new Vector3(motion.x, 0f, motion.z);
            CollisionFlags flags = CollisionFlags.None;
            grounded = false;
            if (motion.y < 0f)
            {
                float half = Math.Max(height, radius * 2f) / 2f;
                Vector3 origin = pos + center;
                RaycastHit hit;
                if (Physics.RaycastExcept(new Ray(origin, Vector3.down), out hit, half + skinWidth - motion.y, Physics.DefaultRaycastLayers, this))
                {
                    float bottom = hit.point.y + half - center.y;
                    pos.y = Math.Max(bottom, start.y + motion.y);
                    grounded = true;
                    flags |= CollisionFlags.Below;
                }
                else
                {
                    pos.y = start.y + motion.y;
                }
            }
            else
            {
                pos.y = start.y + motion.y;
            }
            transform.position = pos;
            float dt = Time.deltaTime;
            lastVelocity = dt > 0f ? (pos - start) / dt : Vector3.zero;
            collisionFlags = flags;
            return flags;
        }

        public bool SimpleMove(Vector3 speed)
        {
            Move(new Vector3(speed.x, -9.81f * Time.deltaTime, speed.z) * 1f);
            return grounded;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers = true;

        private static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction triggers)
        {
            bool hitTriggers = triggers == QueryTriggerInteraction.Collide || (triggers == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (Object o in Engine.FindLiveObjects(typeof(Collider), false))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (c.isTrigger && !hitTriggers))
                {
                    continue;
                }
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                yield return c;
            }
        }

        internal static bool RaycastExcept(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, Collider except)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Candidates(layerMask, QueryTriggerInteraction.Ignore))
            {
                RaycastHit h;
                if (!ReferenceEquals(c, except) && c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance))
                {
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                RaycastHit h;
                if (c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance))
                {
                    hitInfo = h;
                    found = true;
                }
            }
            return found;
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                RaycastHit h;
                if (c.Raycast(ray, out h, maxDistance))
                {
                    hits.Add(h);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                if ((c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius)
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            Bounds box = new Bounds(center, halfExtents * 2f);
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Candidates(AllLayers, QueryTriggerInteraction.UseGlobal))
            {
                if (c.bounds.Intersects(box))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            Vector3 d = end - start;
            return Raycast(new Ray(start, d), out hitInfo, d.magnitude, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
        }
    }
}
