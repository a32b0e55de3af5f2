using UnityEngine;

public class IndicatorAlphaForSteps : MonoBehaviour {

	// Square wave configuration variables
	private const float PHASE_DIFFERENCE = 0.25f; // 0 = instant, 1 = a full period after previous
	private const float SPEED = 0.9f;

	private float timer;
	private const float PI2 = Mathf.PI * 2.0f;
	private SpriteRenderer sprite_renderer;

	/// <summary>
	/// Shared counter across all step markers, giving each a place in the trail. Call
	/// clear_total_number before drawing a new path or the offsets keep growing.
	/// </summary>
	private static int total_number = 0;
	private int this_number;

	// the instantiate prefab that will provide a nice circle effect
	public GameObject grid_flash_prefab;

	// Use this for initialization
	void Start () 
	{
		sprite_renderer = this.gameObject.GetComponent<SpriteRenderer> ();
		timer = 0f;
		this_number = total_number;
		total_number++;

		// create the instantiation of the visual Indicator effect, which will give a nice 'round' circle effect to it
		GameObject effect = (GameObject)Instantiate (grid_flash_prefab);
		effect.transform.position = this.transform.position;
		effect.transform.localScale = this.transform.localScale;

		float scale_width = 0.5f;
		float scale_height = 0.5f;

		this.transform.localScale = new Vector3 (scale_width, scale_height, 1.0f);
	}

	public static void clear_total_number()
	{
		total_number = 0;
	}

	public void set_direction(int dir) 
	{
		//0 stay, 1 seems to be somewhat down, 2 is right, 3 is left
		if (dir == 1) {
			this.transform.Rotate (new Vector3(0,0,180));
		}

		if (dir == 2) {
			this.transform.Rotate (new Vector3(0,0,90));
		}

		if (dir == 3) {
			this.transform.Rotate (new Vector3(0,0,-90));
		}
	}
		
	void Update () 
	{
		timer += Time.deltaTime;
		// linear function from 0-1
		float test = (float)(total_number - this_number) / (float)(total_number + 4) + timer*SPEED;


		// produce a wave with period 0-1
		test -= Mathf.Floor (test);

		// just a flip switch
		test = 1f-test;

		Color tmp = new Color(1f,1f,1f,test);
		sprite_renderer.color = tmp;

	   
	}
}
