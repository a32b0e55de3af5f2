/*
 * Pans a large image inside a fixed 1080x1920 canvas by dragging. Pointer positions are scaled
 * from screen pixels into canvas units. Each drag event moves the image's local position by the
 * change since the previous event, then clamps it so the image cannot slide past its own edges.
 * OnBeginDrag must seed the previous position before OnDrag deltas mean anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageDragger : MonoBehaviour, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IEndDragHandler
{
  public GameObject draggable;
  private Vector2 fixedCanvasSize = new Vector2(1080f, 1920f);
  private Vector2 fixedTextureSize;

  private Vector3 mousePosPrevious;

  void Start()
  {
      // The size is read once here, so later resizing of the draggable will not change the clamp
      // limits.
      fixedTextureSize = new Vector2(draggable.GetComponent<RectTransform>().rect.width,
                                      draggable.GetComponent<RectTransform>().rect.height);
  }

  void Update()
  {

  }

  public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
  {
    // The position is stored in the same scaled canvas units that OnDrag produces, so the two can
    // be subtracted.
    mousePosPrevious = Input.mousePosition;

    mousePosPrevious.x = mousePosPrevious.x * (fixedCanvasSize.x/Screen.width);
    mousePosPrevious.y = mousePosPrevious.y * (fixedCanvasSize.y/Screen.height);
  }

  public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
  {
      float screenAspect = (float)Screen.width/(float)Screen.height;
      float fixedAspect = fixedCanvasSize.x/fixedCanvasSize.y;
      // Each limit is half the extra size of the texture beyond the visible area. For example, on
      // a 1080x1920 screen with a 2000x3000 texture, X is limited to ±460 and Y to ±540. The X
      // limit widens the visible width by the screen-to-canvas aspect ratio.
      float fixedToResizableInversRatioY = (fixedTextureSize.y-fixedCanvasSize.y)*0.5f;
      float fixedToResizableInversRatioX = (fixedTextureSize.x-(fixedCanvasSize.x*(screenAspect/fixedAspect)))*0.5f;

      Vector3 mousePos = eventData.position;

      mousePos.x = mousePos.x * (fixedCanvasSize.x/Screen.width);
      mousePos.y = mousePos.y * (fixedCanvasSize.y/Screen.height);

      //CALCULATE DELTA
      float xDelta = mousePos.x - mousePosPrevious.x;
      float yDelta = mousePos.y - mousePosPrevious.y;

      Vector2 pos = draggable.GetComponent<RectTransform>().localPosition;
      pos.x = pos.x + xDelta;
      pos.y = pos.y + yDelta;

      // Clamping after adding the delta means an over-drag stops at the edge and later motion is
      // not stored up.
      pos.x = Mathf.Clamp(pos.x, -fixedToResizableInversRatioX, fixedToResizableInversRatioX);
      pos.y = Mathf.Clamp(pos.y, -fixedToResizableInversRatioY, fixedToResizableInversRatioY);

      draggable.GetComponent<RectTransform>().localPosition = pos;

      //UPDATE cACHE
      mousePosPrevious = mousePos;
  }

  public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
  {

  }
}
