/*
 * Blinks a sprite by rewriting its alpha every frame from the fractional part of Time.time, which
 * gives a triangle wave with a two-second period. Movement indicators fade in on even seconds and
 * out on odd seconds; attack indicators do the opposite. The player position clone is smaller and
 * holds steady.
 */
using UnityEngine;

public class IndicatorAlpha : MonoBehaviour {

	private float currentAlpha;
	private Color tmp;
	public bool movement;
	public bool attack;
	private bool tickTock;
	private bool disable_blinking = false;

	void Start () {
		tmp = this.gameObject.GetComponent<SpriteRenderer> ().color;

		float scale_width = 0.5f;
		float scale_height = 0.5f;
		// Only objects with exactly this name get quarter scale instead of half and a fixed alpha.
		if (this.gameObject.name == "playerPositionIndicator(Clone)") {
			scale_width *= 0.5f;
			scale_height *= 0.5f;
			disable_blinking = true;
		}

		this.transform.localScale = new Vector3 (scale_width, scale_height, 1.0f);
		}
	
	// Update is called once per frame
	void Update() {	

	// For example, at Time.time 2.3 the whole second is 2, which is even, so movement gives alpha
	// 0.3 and attack gives 0.7.
	int test = (int) Time.time;
		if (test % 2 == 0) {
			tickTock = true;
		} else {
			tickTock = false;
		}

		if (movement) {
			if (tickTock) {
				currentAlpha = Time.time - test;
			} else {
				currentAlpha = 1.0f - (Time.time - test);
			}
		}

		// This is checked after movement, so attack wins if both flags are set; with neither set,
		// alpha stays at its default of 0.
		if (attack) {
			if (tickTock) {
				currentAlpha = 1.0f - (Time.time - test);
			} else {
				currentAlpha = Time.time - test;
			}
		}

		if (disable_blinking) {
			currentAlpha = 0.85f;
		}

		tmp.a = currentAlpha;

		this.gameObject.GetComponent<SpriteRenderer> ().color = tmp;
	}
}
