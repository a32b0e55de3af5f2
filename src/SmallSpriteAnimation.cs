/*
 * Plays the sprites once across ANIMATION_LENGTH seconds on the child "image" renderer, then
 * destroys its object.
 */
using UnityEngine;

public class SmallSpriteAnimation : MonoBehaviour {
	public Sprite[] sprites;
	public float ANIMATION_LENGTH;
		
	private float animation_timer;
		
	private SpriteRenderer image;
	
	void Start ()
	{
		animation_timer = 0;
		
		image = transform.Find("image").GetComponent<SpriteRenderer>();
		
		image.sprite = sprites[0];
	}
		
	
	void Update ()
	{
		animation_timer += Time.deltaTime;
		
		// Checked before indexing so that frame stays below sprites.Length; for example, 4 sprites
		// over 1 s at 0.6 s gives frame 2.
		if(animation_timer >= ANIMATION_LENGTH)
		{
			Destroy(gameObject);
			return;
		}
		
		int frame = (int)(sprites.Length * animation_timer / ANIMATION_LENGTH);
		
		image.sprite = sprites[frame];
	}
}
