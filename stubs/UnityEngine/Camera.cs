// Stand-in for Unity's Camera: no drawing; maps between screen (Screen.width x Screen.height), viewport and world.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public int cullingMask = -1;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The camera being drawn; there is no drawing here, so it is null, as in Unity outside rendering events.
        public static Camera current
        {
            get { return null; }
        }

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindLiveObjects(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public int pixelWidth
        {
            get { return (int)(Screen.width * rect.width); }
        }

        public int pixelHeight
        {
            get { return (int)(Screen.height * rect.height); }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); }
        }

        /// <summary>
        /// Read-only here; Unity's aspect can also be set, and then stays fixed until ResetAspect.
        /// </summary>
        public float aspect
        {
            get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
        }

        // Viewport (0..1) to the camera-space offsets at distance 1 (perspective) or absolute (orthographic).
        private Vector2 ViewportToPlane(Vector2 v)
        {
            float ax = v.x * 2f - 1f;
            float ay = v.y * 2f - 1f;
            if (orthographic)
            {
                return new Vector2(ax * orthographicSize * aspect, ay * orthographicSize);
            }
            float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(ax * tanHalf * aspect, ay * tanHalf);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z);
        }

        public Ray ViewportPointToRay(Vector3 p)
        {
            Transform t = transform;
            Vector2 plane = ViewportToPlane(p);
            if (orthographic)
            {
                Vector3 origin = t.position + t.rotation * new Vector3(plane.x, plane.y, nearClipPlane);
                return new Ray(origin, t.forward);
            }
            Vector3 dir = t.rotation * new Vector3(plane.x, plane.y, 1f);
            return new Ray(t.position + dir * nearClipPlane, dir);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return ViewportPointToRay(ScreenToViewportPoint(p));
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Transform t = transform;
            Vector2 plane = ViewportToPlane(p);
            if (orthographic)
            {
                return t.position + t.rotation * new Vector3(plane.x, plane.y, p.z);
            }
            return t.position + t.rotation * new Vector3(plane.x * p.z, plane.y * p.z, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(p));
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (world - t.position);
            Vector2 unit = ViewportToPlane(new Vector2(1f, 1f));
            if (orthographic)
            {
                return new Vector3((local.x / unit.x + 1f) * 0.5f, (local.y / unit.y + 1f) * 0.5f, local.z);
            }
            float z = Math.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            return new Vector3((local.x / z / unit.x + 1f) * 0.5f, (local.y / z / unit.y + 1f) * 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(world));
        }
    }
}
