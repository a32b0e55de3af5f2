/*
 * Pulses the Image between color1 and color2 along a sine wave; timer wraps at 2, so one cycle
 * lasts 2 × CHANGE_TIME seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteColorChanger : MonoBehaviour {

    public Color color1;
    public Color color2;
    public float CHANGE_TIME;
    Image image;
    float timer;

	void Start () {
        image = gameObject.GetComponent<Image>();
	}

	void Update () {
        timer += Time.deltaTime / CHANGE_TIME;
        if (timer > 2f)
            timer = 0f;
        // For example, timer 0.5 gives mix 1, pure color1; timer 1.5 gives mix 0, pure color2.
        float mix = (Mathf.Sin(timer * 3.14159f) + 1) * 0.5f;
        image.color = mix * color1 + (1 - mix) * color2;
	}
}
