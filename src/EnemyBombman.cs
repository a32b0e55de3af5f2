/*
 * Makes a grid object into a bomb that jumps at the player once it rests on row 0, hurts the
 * player by ATTACK_POWER and removes itself. When it takes damage, it explodes in a plus shape.
 * The jump time depends on its distance from the centre column, and the jump is drawn as an arc
 * toward the attack target that GridObject computed.
 */
using UnityEngine;

public class EnemyBombman : GridObject
{	
	public GameObject bomb_explosion;

	private LevelGridManager gridmanager;
	private GridObjectMovement movement;
	
	private bool attacking_kuno;
	private float attacking_kuno_timer;
	private float JUMP_TIME;
	
	private Transform image_transform;
	private Transform shadow_transform;
	private Vector3 image_start_position;
	private Vector3 from_image_to_shadow;


	/// <summary>
	/// Runs from GridObject.Start after the shared lookups, so the grid manager and movement
	/// component are already available here.
	/// </summary>
	public override void start_extras()
	{
		gridmanager = get_grid_manager();
		movement = get_grid_object_movement();
		attacking_kuno = false;
	}

	public override void update_extras()
	{
		// attacking_kuno then stays true until the jump ends, so the jump is started only once.
		if( ! attacking_kuno &&  movement.get_y() == 0 && ! movement.get_falling() )
		{
			start_bombing_animation();
		}
		
		if( attacking_kuno )
		{
			update_bombing_animation();
		}
	}
	
	
	private void start_bombing_animation()
	{
		attacking_kuno = true;
		attacking_kuno_timer = 0.0f;

		// Centre column by integer division, e.g. level size 5 gives 2. Each column of distance
		// counts as two steps, with one more for columns right of centre: x=4 gives 5 steps and a
		// 0.9 s jump, while x=0 gives 4 steps and 0.8 s.
		int player_position = (gridmanager.get_level_size() - 1) / 2;
		int steps_to_travel = Mathf.Abs(movement.get_x() - player_position);
		steps_to_travel *= 2;
		if(movement.get_x() > player_position)
		{
			steps_to_travel += 1;
		}
		
		JUMP_TIME = 0.4f + 0.1f * steps_to_travel;
		
		Debug.Log("---->starts jump! TIME="+JUMP_TIME + "  steps=" + steps_to_travel + "  cen=" + player_position);
		
		image_transform = get_grid_object_movement().get_image_by_name("image").transform;
		shadow_transform = get_grid_object_movement().get_image_by_name("shadow").transform;
		image_start_position = image_transform.position;
		// The offset is kept so the shadow follows the image at the same distance for the whole
		// jump.
		from_image_to_shadow = shadow_transform.position - image_transform.position;

	}
	
	private void update_bombing_animation()
	{
		if( attacking_kuno_timer < JUMP_TIME)
		{
			attacking_kuno_timer += CustomTime.deltaTime;
			
			float x = attacking_kuno_timer / JUMP_TIME;
			
			float JUMP_HEIGHT = 1.0f * gridmanager.get_grid_scale(0,0).y;
			
			// A straight path from start to target, lifted by a half-sine arc one cell high that
			// peaks at mid-jump.
			image_transform.position = x * get_attack_target_position() + (1.0f - x) * image_start_position + new Vector3(0.0f, JUMP_HEIGHT * Mathf.Sin(x * 3.14f),0.0f);
			shadow_transform.position = image_transform.position + from_image_to_shadow;

			// Set again every frame so the movement component's row-based layering does not
			// restore the normal layer during the jump.
			movement.set_image_layer("image", 8);
		}
		else
		{
			attacking_kuno = false;
			GameObject effect = GameObject.Instantiate(bomb_explosion);
			effect.transform.position = image_transform.position;
			play_sound_effect(9);
			Debug.Log("bombman strikes!!!!! power=" + ATTACK_POWER);

			// find player
			GameObject player = GameObject.Find("Player");
			PlayerScript playerscript = player.GetComponent<PlayerScript>();
			playerscript.hurt_player(ATTACK_POWER);

			movement.destroy_this_enemy(0.0f);
		}
	}

	/// <summary>
	/// Runs after each hit lands. The bomb's own cell and its four neighbours each get an explosion
	/// effect. Any living GridObject in them gets 100 damage after a random 0.3 to 0.4 s delay, and
	/// that includes the bomb itself while its health is above zero.
	/// </summary>
	public override void taking_damage_extras()
	{
		int[] x_grids = {0,0,0,-1,1};
		int[] y_grids = {0,1,-1,0,0};

		for(int j=0; j<=4; j++)
		{
			int i_x = movement.get_x() + x_grids[j];
			int i_y = movement.get_y() + y_grids[j];

			// Row -1 passes this check, so an explosion effect also appears one row under the
			// bottom row.
			if(i_x >= 0 && i_x < gridmanager.get_level_size() && i_y >=-1 && i_y < gridmanager.get_level_size())
			{
				GameObject effect = GameObject.Instantiate(bomb_explosion);
				effect.transform.position = gridmanager.get_grid_position( i_x, i_y );
				
				GameObject target = gridmanager.get_grid_object(i_x, i_y);

				if( target != null )
				{
					GridObject target_gridobject = target.GetComponent<GridObject>();

					if(target_gridobject != null && target_gridobject.get_health() > 0)
					{
						target_gridobject.gridobject_takes_damage(100, Random.Range(0.3f, 0.4f), i_x, i_y);
					}
				}

			}
		}
		
		play_sound_effect(9);
		GameObject.Find("Main Camera").GetComponent<CameraMovementInBattle>().shake();
	
	}
}
