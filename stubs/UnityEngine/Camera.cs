// Stand-in for Unity's Camera and 3D physics raycasts (outside code): screen/world mapping and box colliders hit by rays.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

        // Offsets from the camera's centre (right, up) per unit of depth (perspective) or absolute (orthographic).
        Vector2 Offset(Vector3 screen)
        {
            float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(nx * h * aspect, ny * h);
        }
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Transform t = transform; Vector2 o = Offset(screen);
            return orthographic
                ? t.position + t.right * o.x + t.up * o.y + t.forward * screen.z
                : t.position + (t.forward + t.right * o.x + t.up * o.y) * screen.z;
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (world - t.position);
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            float nx = local.x / (h * aspect), ny = local.y / h;
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }
        public Ray ScreenPointToRay(Vector3 screen)
        {
            Transform t = transform;
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane)), t.forward);
            Vector2 o = Offset(screen);
            return new Ray(t.position, t.forward + t.right * o.x + t.up * o.y);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual (Vector3 center, Vector3 size) Box => (Vector3.zero, Vector3.one);

        // Ray against this collider's box (world position, rotation, lossy scale times size); entry hits only.
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Transform t = transform;
            var (c, s) = Box;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 half = Vector3.Scale(t.lossyScale, s) * 0.5f;
            Vector3 o = inv * (ray.origin - t.TransformPoint(c)), d = inv * ray.direction;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f) { if (Math.Abs(oo[i]) > hh[i]) return false; continue; }
                float a = (-hh[i] - oo[i]) / dd[i], b = (hh[i] - oo[i]) / dd[i];
                tmin = Math.Max(tmin, Math.Min(a, b)); tmax = Math.Min(tmax, Math.Max(a, b));
            }
            if (tmin > tmax || tmin < 0f || tmin > maxDistance) return false;
            hit = new RaycastHit { collider = this, distance = tmin, point = ray.GetPoint(tmin), };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3, Vector3) Box => (center, size);
    }

    public static class Physics
    {
        // Layer 2 (Ignore Raycast) is never hit, as Unity's default mask has it.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default; bool any = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (c.gameObject.layer == 2) continue;
                if (c.Raycast(ray, out var h, maxDistance) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
            }
            return any;
        }
    }
}
