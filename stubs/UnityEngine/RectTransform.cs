// Stand-in for Unity's RectTransform and RectTransformUtility (outside code): anchored layout maths, no drawing.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 AnchorRef
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(pr.x + pr.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                                   pr.y + pr.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
            }
        }
        // The pivot's place relative to the anchors (localPosition less the anchor reference point).
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorRef;
            set { Vector2 a = AnchorRef; localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
        }
        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = pr.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = pr.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2Scale(sizeDelta, pivot);
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2Scale(sizeDelta, Vector2.one - pivot);
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2Scale(d, pivot); }
        }
        static Vector2 Vector2Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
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
