/*
 * Shows a damage number built from digit sprites. The number drifts at a fixed velocity and is
 * destroyed after one second. initialize finds six child renderers by name and fills them once
 * through set_numbers. Update then moves the object, and every 0.2 seconds it pushes all six
 * renderers two sorting steps back.
 */
using UnityEngine;

public class DamagePopup : MonoBehaviour {

    public Sprite[] numbers;

    int value;
    bool visualize;
    float timer;
    float layer_timer;


    Vector3 speed;

    /// <summary>
    /// Slot 0 is the root renderer. Slots 1 and 2 are the single-digit number and its mark, and
    /// slots 3 to 5 are the double-digit pair and its mark.
    /// </summary>
    SpriteRenderer []digits = new SpriteRenderer[6];

    // Use this for initialization
    public void initialize (int damage_value, Vector3 speed_value) {
        value = damage_value;
        timer = 0f;
        layer_timer = 0f;
        visualize = true;

        speed = speed_value;

        digits[0] = gameObject.GetComponent<SpriteRenderer>();
        digits[1] = transform.Find("single_digit_0").GetComponent<SpriteRenderer>();
        digits[2] = transform.Find("single_digit_shoutmark").GetComponent<SpriteRenderer>();
        digits[3] = transform.Find("double_digit_0").GetComponent<SpriteRenderer>();
        digits[4] = transform.Find("double_digit_1").GetComponent<SpriteRenderer>();
        digits[5] = transform.Find("double_digit_shoutmark").GetComponent<SpriteRenderer>();
        
        set_numbers();	
	}
	
	// Update is called once per frame
	void Update () {

		timer = timer + CustomTime.deltaTime;
		if(timer > 1){
			Destroy(gameObject);
		}

		transform.position = transform.position + speed * CustomTime.deltaTime;

        layer_timer = layer_timer + CustomTime.deltaTime;
        // A popup lives just over one second, so it drops about five times, ending roughly ten
        // sorting steps below where it started.
        if (layer_timer > 0.2f) {
            layer_timer = 0f;

            for (int i = 0; i < digits.Length; i++) {
                digits[i].sortingOrder -= 2;
            }
        }
    }

    void set_numbers() {
        // Values above 99 show as 99. For 47, the tens slot gets numbers[4] and the ones slot gets
        // numbers[7], while both single-digit slots are cleared.
        if (value > 99) { value = 99; }

        visualize = false;
        if (value < 10) {
            for (int i = 3; i <= 5; i++) {
                digits[i].sprite = null;
            }
            digits[1].sprite = numbers[value];
        } else {
            for (int i = 1; i <= 2; i++) {
                digits[i].sprite = null;
            }
            digits[3].sprite = numbers[value / 10];
            digits[4].sprite = numbers[value % 10];
        }
    }
}
