// Stand-in for Unity's physics queries: colliders are boxes (oriented with their transform); rays test them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        /// <summary>
        /// Only Below is defined here, and Move never reports hitting sides or a ceiling. Unity's
        /// CollisionFlags also has Sides (1) and Above (2).
        /// </summary>
        Below = 4
    }

    public class Collider : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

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
            hitInfo.m_Collider = this;
            hitInfo.distance = tmin;
            hitInfo.point = ray.GetPoint(tmin);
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

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public float skinWidth = 0.08f;
        private bool grounded;

        internal override Bounds LocalBox
        {
            // The controller is treated as a box around its capsule, so rays can hit its corners.
            // Unity's controller is capsule-shaped and has no such corners.
            get { return new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); }
        }

        public bool isGrounded
        {
            get { return grounded; }
        }

        // Moves by motion; a downward move stops on the first collider below (then the controller is grounded).
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            // Horizontal motion is applied without any collision test, so the controller passes
            // through walls. Unity's controller stops or slides along them.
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
                // Upward motion is not tested against colliders either, whereas Unity's controller
                // stops at a ceiling and reports Above.
                pos.y = start.y + motion.y;
            }
            transform.position = pos;
            return flags;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private static IEnumerable<Collider> Candidates(int layerMask)
        {
            foreach (Object o in Engine.FindLiveObjects(typeof(Collider), false))
            {
                Collider c = (Collider)o;
                if (!c.enabled)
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
            foreach (Collider c in Candidates(layerMask))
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

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Candidates(layerMask))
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

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }
    }
}
