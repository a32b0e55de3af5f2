/*
 * Maps the mouse's pixel position onto this object's plane, treating the object as a rectangle of
 * its local scale centred on its position.
 */
using UnityEngine;

public class GetMouse3dCoordinates : MonoBehaviour {
    float SCREEN_H = 576f;
    float SCREEN_W = 1024f;

	// Use this for initialization
	void Start () {
        // The screen size is read once here and not refreshed later.
        SCREEN_H = Screen.height;
        SCREEN_W = Screen.width;
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public Vector3 get_coordinates()
    {
        Vector3 mouse_coordinates = Input.mousePosition;
        Vector3 q = this.transform.localScale;
        Vector3 p = this.transform.position;
        // A mouse at the screen centre returns the object's own position; the screen edges map to
        // plus or minus half the scale.
        return new Vector3(p.x + (mouse_coordinates.x / SCREEN_W - 0.5f) * q.x,
            p.y + (mouse_coordinates.y / SCREEN_H - 0.5f) * q.y, p.z);
    }
}
