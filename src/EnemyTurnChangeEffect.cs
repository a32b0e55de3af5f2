/*
 * Shows a 1.2 s effect on one grid cell: frames play across the run while a digit sprite switches
 * from the previous number to the next, then the object removes itself.
 */
using UnityEngine;

public class EnemyTurnChangeEffect : MonoBehaviour
{
	public Sprite[] frames;
	public Sprite[] numbers;
	
	private bool initialized = false;
	private const float ANIMATION_LENGTH = 1.2f;
	private const float NUMBER_CHANGE_COEFFICIENT = 0.5f;
	
	private float timer;
	
	private int PREVIOUS_NUMBER;
	private int NEXT_NUMBER;
	private bool number_changed;
	
	private SpriteRenderer image;
	private SpriteRenderer number;
	
	private LevelGridManager grid;
	
	public void initialize(int x, int y, int previousvalue, int nextvalue)
	{
		initialized = true;
		timer = 0;
		PREVIOUS_NUMBER = previousvalue;
		NEXT_NUMBER = nextvalue;
		
		grid = GameObject.Find("LevelGrid").GetComponent<LevelGridManager>();
		transform.position = grid.get_grid_position(x,y);
		transform.localScale = grid.get_grid_scale(x,y);
		
		number.sprite = numbers[PREVIOUS_NUMBER];
	}
	
	
	void Awake(){
		image = transform.Find ("image").GetComponent<SpriteRenderer>();
		number = transform.Find ("number").GetComponent<SpriteRenderer>();
	}
	
	void Update ()
	{
		// Awake has already cached the renderers, but initialize must be called before the first
		// Update, or the effect simply destroys itself.
		if(!initialized)
		{
			Destroy(gameObject);
		}
		else
		{
			update_animation();
		}
	}
	private void update_animation()
	{
		// The timer is always below ANIMATION_LENGTH at this point, so the index stays under
		// frames.Length; for example, 10 frames at 0.6 s gives frame 6.
		int image_frame = (int)( frames.Length * timer / ANIMATION_LENGTH  );
		
		image.sprite = frames[ image_frame ];
		
		if(number_changed == false)
		{
			// The threshold is 1.2 - 0.6 = 0.6 s, so the digit swaps once, halfway through.
			if(timer > ANIMATION_LENGTH - (ANIMATION_LENGTH*NUMBER_CHANGE_COEFFICIENT))
			{
				number.sprite = numbers[ NEXT_NUMBER ];
				number_changed = true;
			}
		}
		
		timer += Time.deltaTime;
		
		if(timer >= ANIMATION_LENGTH)
		{
			Destroy(gameObject);
		}
	}
}
