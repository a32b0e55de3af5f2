/*
 * Moves a character along a path of map points. A position is a float where 1.0 is the first point
 * and each whole number the next one, and the character is placed by linear interpolation between
 * neighbouring points. set_target clamps a requested position; Update steps current_position
 * toward it at a fixed speed and repositions the transform only while the two differ. set_target
 * relies on Start having counted the points, since its clamp uses that count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapCharacterMover : MonoBehaviour
{
    /// <summary>
    /// Indexed by MapPointNumber.NUMBER - 1, not by the order FindGameObjectsWithTag returns.
    /// </summary>
    Transform [] map_points;
    int levels;

    /// <summary>
    /// Map points travelled per second.
    /// </summary>
    const float SPEED = 4.0f;

    float current_position;
    float target_position;

	// Use this for initialization
	void Start ()

    {
		GameObject[] gameObjects=GameObject.FindGameObjectsWithTag("MapPoint");

        levels=gameObjects.Length;
        map_points=new Transform[levels];
        String debug_text = "MAP POINT numbers: ";
        for (int i=0; i<levels; i++) {
                        // Each tagged point needs a distinct NUMBER from 1 to the point count. A
                        // value outside that range throws, and a repeat leaves another slot empty.
                        int k = gameObjects[i].GetComponent<MapPointNumber>().NUMBER-1;
            map_points [k]=gameObjects[i].transform;
            debug_text += k+", ";

            }
        Debug.Log (debug_text + " DETECTED!");
        current_position = 1.0f;
        target_position = 1.0f;
	}
	
	// Update is called once per frame
	void Update ()
    {

        //Debug manual character movement
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                // Holding an arrow key moves the target 0.05 points per frame.
                set_target(target_position + 0.05f);
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                set_target(target_position - 0.05f);
            }
        }
        
       if (current_position != target_position)
        {
            follow_target();
            set_character_position();
        }
          
	}

	/// <summary>
	/// Clamps to the range 1 to levels; with 10 points, 12.5 becomes 10 and 0.3 becomes 1.
	/// </summary>
	public void set_target(float value)
    {
	    target_position = value;

        if (target_position < 1.0f)
        {
            target_position = 1.0f;
        }
        if (target_position > levels)
        {
            target_position = levels;
        }
    }

    void follow_target()
    {
        // Example: with deltaTime 0.1 the step is 0.4, so moving from 1.0 to 3.0 takes five
        // frames, and any overshoot is clamped to the target.
        float step = SPEED * Time.deltaTime;

        if (target_position > current_position)
        {
            current_position = current_position + step;

            if (current_position > target_position)
            {
                current_position = target_position;
            }
        }

        if (target_position < current_position)
        {
            current_position = current_position - step;

            if (current_position < target_position)
            {
                current_position = target_position;
            }
        }

    }

    void set_character_position()
    {
        // Example: 2.25 moves three quarters from point 1 toward point 2 (indices 1 and 2 are
        // points 2 and 3 minus one). An exact whole value equal to levels is the last point.
        int k = (int)current_position;
        float tween = current_position - (float)k;
        // Whole parts below 1 or above levels leave the transform where it is.
        if (k > 0 && k < levels)
        {
            transform.position = map_points[k - 1].position * (1.0f - tween) + map_points[k].position * tween;
        }
        else if (k == levels)
        {
            transform.position = map_points[k - 1].position;
        }
    }
}
