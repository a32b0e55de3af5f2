// Stand-in for Unity's RectTransform and RectTransformUtility (outside code): anchored layout maths, no drawing.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        // Anchors and pivot stay at the centre (nothing sets them): the anchored position is the local one.
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Rect rect => new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y);
        public Vector2 offsetMin
        {
            get => anchoredPosition - sizeDelta * 0.5f;
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += d * 0.5f; }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + sizeDelta * 0.5f;
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += d * 0.5f; }
        }
    }

    public static class RectTransformUtility
    {
        // Overlay canvases (or no camera): world units are screen pixels. Otherwise the camera's ray meets the rect's plane.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
        {
            Canvas canvas = rect.GetComponentInParent<Canvas>();
            Vector3 p = screenPoint;
            if (cam != null && canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay)
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                Vector3 n = rect.forward;
                float den = Vector3.Dot(n, ray.direction);
                if (System.Math.Abs(den) < 1e-6f) return false;
                p = ray.GetPoint(Vector3.Dot(rect.position - ray.origin, n) / den);
            }
            Vector3 local = rect.InverseTransformPoint(p);
            return rect.rect.Contains(new Vector2(local.x, local.y));
        }
    }
}
