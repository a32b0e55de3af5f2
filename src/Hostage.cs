/*
 * Hostage behaviour plugged into GridObject's start and update hooks. While held, it flashes a
 * help bubble on a timer. Once its movement reports grid row 0 and no longer falling, it switches
 * for good to an escape animation. The escape counts a freed hostage, slides the image down with a
 * sideways sway while the shadow keeps its offset, then destroys the object after 1.5 seconds.
 */
using UnityEngine;

//
// Hostages are prisoners of Mr. Z. Usually they are tied up and being held ransom for something.
// If the player damages the enemy that is holding them, they fall to the ground.  Upon reaching
// the ground they escape.
//
public class Hostage : GridObject
{
	private bool escaping;
	private float escape_timer;
	private Transform image_transform;
	private Transform shadow_transform;
	private Vector3 image_start_position;
	private Vector3 from_image_to_shadow;
	private SpriteRenderer help0;
	private SpriteRenderer help1;
	private float help_bubble_flash_timer;
	/// <summary>
	/// start_extras adds up to ±0.2 to this, so each instance flashes with a period between 2.8 and
	/// 3.2 seconds.
	/// </summary>
	private float HELP_BUBBLE_FLASH_TIME = 3.0f;
	private bool help_bubble_visible = true;
	private BattleManager battle;

	public override void start_extras()
	{
		battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();

		SpriteRenderer success_indicator = get_grid_object_movement().get_image_by_name("success_indicator");
		SpriteRenderer success_bubble = get_grid_object_movement().get_image_by_name("success_bubble");
		help0 = get_grid_object_movement().get_image_by_name("help_bubble");
		help1 = get_grid_object_movement().get_image_by_name("help_bubble_text");

		success_indicator.color = new Color(0, 0, 0, 0);
		success_bubble.color = new Color(0, 0, 0, 0);
		escaping = false;
		HELP_BUBBLE_FLASH_TIME += Random.Range(-0.2f, 0.2f);
	}


	public override void update_extras()
	{
		// The escaping flag makes this fire once, so add_freed_hostage is called only a single
		// time per hostage.
		if ((escaping == false) && (get_grid_object_movement().get_y() == 0) && (get_grid_object_movement().get_falling() == false))
		{
			start_escaping_animation();
		}

		if (escaping == true)
		{
			update_escaping_animation();
		}
		else
		{
			help_bubble_flash_timer += Time.deltaTime;

			// Each period flips visibility: with 3.0, the bubble hides at 3s, shows at 6s, and so
			// on.
			if (help_bubble_flash_timer > HELP_BUBBLE_FLASH_TIME)
			{
				help_bubble_flash_timer = 0.0f;
				help_bubble_visible = !help_bubble_visible;

				if (help_bubble_visible == true)
				{
					help0.color = new Color(1, 1, 1, 1);
					help1.color = new Color(1, 0.0f, 0.0f, 1.0f);
				}
				else
				{
					help0.color = new Color(1, 1, 1, 0);
					help1.color = new Color(1, 0.0f, 0.0f, 0);
				}
			}
		}
	}

	private void start_escaping_animation()
	{
		escaping = true;
		escape_timer = 0.0f;
		SpriteRenderer success_indicator = get_grid_object_movement().get_image_by_name("success_indicator");
		SpriteRenderer success_bubble = get_grid_object_movement().get_image_by_name("success_bubble");
		success_indicator.color = new Color(0, 0, 0, 1);
		success_bubble.color = new Color(1, 1, 1, 1);
		image_transform = get_grid_object_movement().get_image_by_name("image").transform;
		shadow_transform = get_grid_object_movement().get_image_by_name("shadow").transform;
		image_start_position  = image_transform.position;
		// The offset is captured once so the shadow can trail the moving image later.
		from_image_to_shadow = shadow_transform.position - image_transform.position;
		help0.color = new Color(1, 1, 1, 0);
		help1.color = new Color(1, 0.0f, 0.0f, 0);
		help_bubble_flash_timer = 0.0f;

		LevelGridManager.add_freed_hostage();
	}

	private void update_escaping_animation()
	{
		float max_height = 6;
		float escape_time = 1.5f;
		escape_timer += CustomTime.deltaTime;
        float t = escape_timer / escape_time;
		// Over 1.5 seconds t goes from 0 to 1. The sine (6.28 ≈ 2π) makes one full sway of
		// amplitude 1 while the image drops 6 units, e.g. t=0.25 gives offset (1, -1.5).
		image_transform.position = image_start_position + new Vector3(Mathf.Sin(t * 6.28f), -max_height * t, 0);
		shadow_transform.position = image_transform.position + from_image_to_shadow;

		// The hostage flag is cleared before destruction, which is requested with zero delay.
		if (t > 1.0f)
		{
			get_grid_object_movement().this_is_hostage = false;
			get_grid_object_movement().destroy_this_enemy(0.0f);
		}

		battle.stay_in_battle_state(8);
	}
}
