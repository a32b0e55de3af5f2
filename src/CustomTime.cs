/*
 * Keeps a scaled clock: each frame, deltaTime is the engine frame time times a settable
 * coefficient, and time sums it.
 */
using UnityEngine;

public class CustomTime : MonoBehaviour
{

    private static float coefficient = 1;

    public static float deltaTime;
    public static float time;

    // Update is called once per frame
    void Update()
    {
        // With coefficient 0.5 and a 0.02 s frame, deltaTime is 0.01.
        deltaTime = Time.deltaTime * coefficient;
        time = time + deltaTime;
    }

    public static void set_coefficient(float value, string who_called)
    {
        coefficient = value;
        Debug.Log("CustomTime: " + who_called + " set time coefficient to=" + coefficient);
    }

    public static float get_coefficient()
    {
        return coefficient;
    }

}
