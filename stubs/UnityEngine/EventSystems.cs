// Stand-in for Unity's UnityEngine.EventSystems (outside code): pointer and drag handler interfaces and their event data.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }

    // Made by the host for each pointer event it hands to the handlers.
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}
