using UnityEngine;

/// <summary>
/// Reads mouse (and touch, which Unity also reports as the mouse) drags; a release that moved
/// mostly sideways and far enough sets swipeLeft or swipeRight until this script's next Update.
/// </summary>
public class Swipe : MonoBehaviour {

    public static bool swipeLeft, swipeRight;
    private const float DEADZONE = 100f;
    private Vector3 startPos;
    private bool dragging;

    void Update () {
        swipeLeft = swipeRight = false;

        if (Input.GetMouseButtonDown(0))
        {
            dragging = true;
            startPos = Input.mousePosition;
        }
        else if (dragging && !Input.GetMouseButton(0))
        {
            dragging = false;
            float dx = Input.mousePosition.x - startPos.x;
            float dy = Input.mousePosition.y - startPos.y;
            if (Mathf.Abs(dx) > DEADZONE && Mathf.Abs(dx) > Mathf.Abs(dy))
            {
                swipeLeft = dx < 0;
                swipeRight = dx > 0;
            }
        }
    }
}
