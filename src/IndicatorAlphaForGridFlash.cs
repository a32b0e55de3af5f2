/*
 * Plays a one-shot flash: the timer drops from 1 to 0 at 0.7 per CustomTime second. Meanwhile the
 * sprite grows up to 1.8 times its start scale, its alpha fades to match the timer, and then the
 * object destroys itself.
 */
using UnityEngine;

public class IndicatorAlphaForGridFlash : MonoBehaviour {
	private const float SPEED = 0.7f;

	private float timer;
	private Vector3 start_scale;
	private SpriteRenderer sprite_renderer;

	// Use this for initialization
	void Start () 
	{
		timer = 1.0f;
		start_scale = this.transform.localScale;
		sprite_renderer = this.gameObject.GetComponent<SpriteRenderer> ();
	}


	void Update () 
	{
		timer -= CustomTime.deltaTime * SPEED;
		if (timer < 0) {
			Destroy(this.gameObject);
		} else {
			float local_scale = 1f + (1f - timer) * 0.8f;


			this.transform.localScale = start_scale * local_scale;
			Color tmp = new Color(1f,1f,1f,timer);
			sprite_renderer.color = tmp;
		}

	}
}
