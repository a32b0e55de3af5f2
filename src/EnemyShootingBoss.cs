/*
 * A boss with the same one-time intro on the highest row that also adds effects to its attack.
 * Launch particles appear when the attack starts, and an explosion with a camera shake appears
 * when the hit reaches the player.
 */
using UnityEngine;

public class EnemyShootingBoss : GridObject
{
	public GameObject boss_appear_animation;
	public GameObject bullet_launch_particles;
	public GameObject bullet_explosion_particles;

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
	
	// overridden
	public override void starting_attack()
	{
		// Replaces the base attack sound with its own. The launch particles are turned to the
		// attack angle plus 90 degrees, the same rotation GridObject gives the projectile sprite.
		play_sound_effect(7);		

		GameObject launch = Instantiate(bullet_launch_particles);
		launch.transform.position = get_attack_start_position();
		launch.transform.rotation = Quaternion.Euler(0.0f, 0.0f, get_attack_angle() + 90.0f);
	}
	
	// overridden
	public override void damaging_player_extras() // initiated when the actual projectile explodes
	{
		GameObject explosion = Instantiate(bullet_explosion_particles);
		explosion.transform.position = get_attack_target_position();
		explosion.transform.rotation = Quaternion.identity;
		
		GameObject.Find("Main Camera").GetComponent<CameraMovementInBattle>().shake();
	}

}
