// Stand-in for Unity's Camera and 3D physics raycasts (outside code): screen/world mapping and box colliders hit by rays.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Rays start at the near clip plane, as Unity's do.
        const float nearClipPlane = 0.3f;
        public float orthographicSize = 5f;
        static float aspect => (float)Screen.width / Screen.height;

        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

        // Orthographic (every camera the scenes make): screen pixels map linearly onto the view.
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Transform t = transform;
            float x = (screen.x / Screen.width * 2f - 1f) * orthographicSize * aspect, y = (screen.y / Screen.height * 2f - 1f) * orthographicSize;
            return t.position + t.right * x + t.up * y + t.forward * screen.z;
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (world - t.position);
            float nx = local.x / (orthographicSize * aspect), ny = local.y / orthographicSize;
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }
        public Ray ScreenPointToRay(Vector3 screen) =>
            new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane)), transform.forward);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collider : Component
    {
        // Ray against this collider's unit box (the object's world position, rotation and lossy scale); entry hits only.
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            if (!gameObject.activeInHierarchy) return false;
            Transform t = transform;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 half = t.lossyScale * 0.5f;
            Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f) { if (Math.Abs(oo[i]) > hh[i]) return false; continue; }
                float a = (-hh[i] - oo[i]) / dd[i], b = (hh[i] - oo[i]) / dd[i];
                tmin = Math.Max(tmin, Math.Min(a, b)); tmax = Math.Min(tmax, Math.Max(a, b));
            }
            if (tmin > tmax || tmin < 0f || tmin > maxDistance) return false;
            hit = new RaycastHit { collider = this, distance = tmin };
            return true;
        }
    }

    public class BoxCollider : Collider { }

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
