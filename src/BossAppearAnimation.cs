/*
 * Plays an intro in which two child images slide in along cubic paths, pause near their recorded
 * positions, then slide out, with the level grid clock switched off until the object destroys
 * itself.
 */
using UnityEngine;

public class BossAppearAnimation : MonoBehaviour
{
	private Transform image0;
	private Transform image1;
	
	private Vector3 image0_start;
	private Vector3 image1_start;
	
	private float timer;
	
	private const float LENGTH = 2.5f;
	
	void Awake ()
	{
		image0 = transform.Find("image0");
		image1 = transform.Find("image1");
		
		//記録
		image0_start = image0.localPosition;
		image1_start = image1.localPosition;
		
		image0.localPosition += new Vector3(10,10,0);
		image1.localPosition += new Vector3(10,10,0);
		
		timer = 0;
		
		LevelGridManager.set_grid_clock(false);
	}
	
	
	void Update ()
	{
		float co = 1;
		// Outside the middle window the timer runs at double speed, so the 2.5-unit run takes
		// 0.375 + 1 + 0.375 = 1.75 s of real time.
		if(timer < 0.75f || 1.75f < timer)
		{
			co = 2;
		}
		
		timer += Time.deltaTime * co;
		
		if(timer > LENGTH)
		{
			LevelGridManager.set_grid_clock(true);
			Destroy(gameObject);
		}
		
		float x = (2*timer/LENGTH - 1); // -1 ～　+1
		Vector3 new_pos;
		
		new_pos = image0_start; 
		// The cubic moves fast at the ends and flattens around x = 0 (timer 1.25). At x = -1,
		// image0 sits 1 unit above its start and image1 sits 0.8 to the right.
		new_pos.y += -1 * (x * x * x);
		image0.localPosition = new_pos;
		
		new_pos = image1_start; 
		new_pos.x += -0.8f * (x * x * x);
		image1.localPosition = new_pos;
	}
}
