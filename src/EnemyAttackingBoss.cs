/*
 * Adds a one-time boss intro: the first frame the boss stands on the highest row, level size minus
 * one, an intro animation spawns under "animation_parent" and two sounds play.
 */
using UnityEngine;

public class EnemyAttackingBoss : GridObject
{
	public GameObject boss_appear_animation;
	
	private bool animation_has_been_shown;

	public override void update_extras()
	{
		if(animation_has_been_shown == false && get_grid_object_movement().get_y() == get_grid_manager().get_level_size()-1)
		{
			// show boss intro animation
			GameObject animation_object = Instantiate(boss_appear_animation, GameObject.Find("animation_parent").transform);
			animation_object.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			play_sound_effect(5);
			play_sound_effect(6);
			animation_has_been_shown = true;
		}
	}
}
