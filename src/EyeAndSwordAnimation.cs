/*
 * Plays an eye frame animation over 1 s and a sword animation that starts 0.4 s later.
 * CustomTime's "eye&sword" coefficient is set to 0 for the 1.4 s run and back to 1 before the
 * object removes itself.
 */
using UnityEngine;

public class EyeAndSwordAnimation : MonoBehaviour
{
		public Sprite[] eyes;
		public Sprite[] swords;
	
		private float timer;
		
		private SpriteRenderer eye_image;
		private SpriteRenderer sword_image;
			



		private float ANIMATION_LENGTH = 1;
		private float SWORD_DELAY = 0.4f;
		
	void Start ()
	{
		eye_image = transform.Find("eye_image").GetComponent<SpriteRenderer>();
		sword_image = transform.Find("sword_image").GetComponent<SpriteRenderer>();
		eye_image.sprite = null;
		sword_image.sprite = null;
		
		CustomTime.set_coefficient(0, "eye&sword");
	}
		
	
	void Update ()
	{
		timer += Time.deltaTime;
		
		if(timer >= ANIMATION_LENGTH + SWORD_DELAY)
		{
			CustomTime.set_coefficient(1, "eye&sword");
			Destroy(gameObject);
			return;
		}
		
		int eye_frame = (int)(eyes.Length * timer / ANIMATION_LENGTH);
		// Floor is used rather than an int cast: before the delay the value is negative, and a
		// cast would truncate it to frame 0, while floor gives -1 and keeps the sword hidden.
		int sword_frame = (int)Mathf.Floor(swords.Length * (timer - SWORD_DELAY) / ANIMATION_LENGTH);
		if(0 <= eye_frame && eye_frame < eyes.Length)
		{
			eye_image.sprite = eyes[eye_frame];
		}
		else
		{
			eye_image.sprite = null;
		}
		if(0 <= sword_frame && sword_frame < swords.Length)
		{
			sword_image.sprite = swords[sword_frame];
		}
		else
		{
			sword_image.sprite = null;
		}
	}
}
