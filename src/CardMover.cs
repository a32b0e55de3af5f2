/*
 * Slides a UI element's anchored position either in two phases, out to an overshoot point and back
 * to an end point, or straight to a single end point. Start records the starting position and,
 * unless custom values were requested first, puts the overshoot at x = 50 and the end at x = 0 on
 * the current row. The setters only store values; setRunning or resetDraftPosition starts the
 * motion. Update then steps toward the current target each frame until the finish test clears
 * runTransition.
 */
using UnityEngine;

public class CardMover : MonoBehaviour
{
    float startTime;
    float journeyLength;
    public Vector2 overshootPoint;
    public Vector2 endPoint;
    bool customValues;
    bool onePoint;
    float speed = 3000f;
    bool overshootAnim = false;
    RectTransform rectTransform;
    bool runTransition = false;
    Vector2 targetOriginalPos;
	// Use this for initialization
	void Start ()
	{
	    
        rectTransform = transform.GetComponent<RectTransform>();
	    targetOriginalPos = rectTransform.anchoredPosition;
        // Points set through setEndPoint before Start are overwritten here unless
        // setCustomValues(true) was called before Start ran.
        if (!customValues)
        {
            overshootPoint = new Vector2(50,rectTransform.anchoredPosition.y);
            endPoint = new Vector2(0, rectTransform.anchoredPosition.y);
        }
	}

    public void setRunning()
    {
        runTransition = true;
    }
    public void setEndPoint(Vector2 point)
    {
        endPoint = point;
    }
    public void setOnePoint(bool set)
    {
        onePoint = set;
    }

    public void setCustomValues(bool set)
    {
        customValues = set;
    }

    public void setSpeed(float newSpeed)
    {
        speed = newSpeed;
    }

    /// <summary>
    /// Requires Start to have run, because rectTransform is only assigned there; the element jumps
    /// back to the position Start recorded and replays from the overshoot phase.
    /// </summary>
    public void resetDraftPosition()
    {
        rectTransform.anchoredPosition = targetOriginalPos;
        setRunning();
        overshootAnim = false;
    }

	// Update is called once per frame
	void Update ()
	{
	    if (runTransition)
	    {
	        if (!onePoint)
	        {
	            if (!overshootAnim)
	            {
                    // The first phase moves at speed units per second and the return phase at half
                    // that, so with the defaults the element covers 50 units out in about 1/60 s
                    // and the same distance back in about 1/30 s.
                    rectTransform.anchoredPosition = Vector2.MoveTowards(rectTransform.anchoredPosition, overshootPoint, speed * Time.deltaTime);
                } else if (overshootAnim)
	                {
                    rectTransform.anchoredPosition = Vector2.MoveTowards(rectTransform.anchoredPosition, endPoint, (speed / 2) * Time.deltaTime);

                }

                // MoveTowards lands exactly on its target, so this test passes on the frame the
                // overshoot point is reached and switches to the return phase.
                if (Vector2.Distance(rectTransform.anchoredPosition, overshootPoint) < 0.01f)
                {
                    overshootAnim = true;
                }
                // The motion finishes once x reaches or passes endPoint.x, which relies on the end
                // point lying left of the overshoot point, as the defaults 0 and 50 do.
                if (rectTransform.anchoredPosition.x <= endPoint.x && overshootAnim)
                {
                    runTransition = false;
                    overshootAnim = false;
                }
            } else
            {
                rectTransform.anchoredPosition = Vector2.MoveTowards(rectTransform.anchoredPosition, endPoint, speed * Time.deltaTime);
                if (Vector2.Distance(rectTransform.anchoredPosition, endPoint) < 0.01f)
                {
                    runTransition = false;
                }

            }
        }
	}
}
