/*
 * Shakes the camera: shake() starts a timer, and each frame Update offsets the camera randomly
 * from its Start position, the range shrinking with the timer until the camera is set back
 * exactly.
 */
using UnityEngine;

/// <summary>
/// Shakes the camera around its start position; the shake fades out over SHAKE_TIME.
/// </summary>
public class CameraMovementInBattle : MonoBehaviour
{
    private const float SHAKE_TIME = 0.4f;
    private const float SHAKE_AMOUNT = 0.2f;

    private Vector3 start_position;
    private float shake_timer;

    void Start()
    {
        start_position = transform.position;
    }

    void Update()
    {
        if (shake_timer > 0f)
        {
            shake_timer -= Time.deltaTime;
            if (shake_timer <= 0f)
            {
                shake_timer = 0f;
                transform.position = start_position;
            }
            else
            {
                // With 0.2 s left, the offset is at most 0.1 on x and y; z never moves.
                float amount = SHAKE_AMOUNT * shake_timer / SHAKE_TIME;
                transform.position = start_position + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0f);
            }
        }
    }

    public void shake()
    {
        shake_timer = SHAKE_TIME;
    }
}
