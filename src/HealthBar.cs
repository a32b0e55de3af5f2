using UnityEngine;

public class HealthBar : MonoBehaviour {

	private const float BAR_SPEED = 0.6f;

	// map of the Left-to-Right movement
	private float full_rotation;
	private float empty_rotation;

	// must be set between [0,1]. At 1, it's full, at 0 it's empty
	private float lerp;
	private float current_lerp;
	private RectTransform recttransform;

	private bool hard_set = true;

	// Use this for initialization
	void Start()
	{
		recttransform = this.gameObject.GetComponent<RectTransform> ();

		full_rotation = 89.73f;
		empty_rotation = 15.4f;

		lerp = 1f;
		current_lerp = lerp;
		set_lerp (lerp);
		update_bar_length ();
		hard_set = true;
	}

	void Update () {
		if (current_lerp != lerp) {
			update_bar_length();
		}	
	}

	private void update_bar_length()
	{
		// animated linear movement from current_lerp to lerp
		if(lerp < current_lerp)
		{
			current_lerp -= CustomTime.deltaTime * BAR_SPEED;
			if(current_lerp < lerp)
				current_lerp = lerp;
		}

		if(lerp > current_lerp)
		{
			current_lerp += CustomTime.deltaTime*BAR_SPEED;
			if(current_lerp > lerp)
				current_lerp = lerp;
		}

		// if it has just spawned, it goes to the value directly
		if(hard_set)
		{
			current_lerp = lerp;
			hard_set = false;
		}

		// The rotation mixes the target lerp (empty part) with the animated current_lerp (full
		// part), so only the full share animates. At lerp 0.5 and current_lerp 1 the angle is 7.7
		// + 89.73 = 97.43 degrees.
		recttransform.localRotation = Quaternion.Euler(0,0,(empty_rotation)*(1f - lerp) + full_rotation*current_lerp);

	}

	/// <summary>
	/// Values outside [0,1] are clamped, so a set_lerp(1.5) call fills the bar exactly.
	/// </summary>
	public void set_lerp(float value)
	{
		lerp = value;
		if (lerp < 0)
			lerp = 0;
		if (lerp > 1)
			lerp = 1;
	}
}
