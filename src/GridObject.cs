/*
 * Shared behaviour for objects on the level grid: health with delayed damage, a per-turn attack
 * counter shown as a number sprite, two styles of attack animation, and frame-based sprite
 * animation. It relies on the sibling GridObjectMovement for its cell, its named child sprites and
 * its removal, and it finds the game, battle, grid and player objects by name at Start.
 * update_attack_counter, will_attack_on_this_turn, attack and gridobject_takes_damage start or
 * schedule work, and Update then carries that work out frame by frame. Subclasses add behaviour
 * through the virtual starting_attack and *_extras methods, which run from those per-frame steps.
 */
using UnityEngine;

public class GridObject : MonoBehaviour
{
	public int            HEALTH;
	public int       ATTACK_STYLE; // 0: no attack,  1: direct attack, 2: projectile
	public int       ATTACK_POWER;
	public int     ATTACK_COUNTER; // 0=cannnot attack,  1=attack now,  2=attack next turn, ...
	public bool              SHIELD;
	public int    NUMBER_OF_ATTACK_ROWS; // starting from lowest row

	public Sprite[]          idle_animation;
	public float       IDLE_ANIMATION_TIME;
	public Sprite[]        attack_animation;
	public float     ATTACK_ANIMATION_TIME;
	public Sprite[]         dying_animation;
	public float      DYING_ANIMATION_TIME;
	public Sprite[]           counter_numbers;
	
	public GameObject hurt_animation;
	public GameObject turn_change_effect;

	private gridobject_states state; //             : enum ensures bad states are impossible
	
	const float ATTACK_MOVEMENT_TIME = 1.0f;      // <-- total time
	const float ATTACK_MOVEMENT_HITPOINT = 0.3f;  // <-- time when damage is given to player
	private const int SPRITELAYER_ATTACKING = 6;  // objects in front
	private const int SPRITELAYER_RETURNING = 5;  // objects behind
	
	private GridObjectMovement grid_object_movement;
	private LevelGridManager level;
	private PlaySound play_sound;

	private BattleManager battle;
	
	private SpriteRenderer image;
	/// <summary>
	/// Offset from the image to the shadow, taken when an attack starts so the shadow can follow
	/// the moving image.
	/// </summary>
	private Vector3 shadow_position;

	private SpriteRenderer counter;
	
	private float animation_timer;

	private bool attacking;
	private float attack_animation_timer;
	private bool damage_done_to_player;
	/// <summary>
	/// For projectile attacks this holds the "projectile_start" sprite's position rather than the
	/// image's.
	/// </summary>
	private Vector3 attack_start_position;
	/// <summary>
	/// Fixed at Start from the Player object's position and not updated afterwards.
	/// </summary>
	private Vector3 attack_target_position;
	
	/// <summary>
	/// Seconds left before a pending hit is applied. Update counts it down only while it is above
	/// zero.
	/// </summary>
	private float damage_delay;
	private int damage_amount;

	void Start()
	{
		// This runs before start_extras so subclasses can use the cached managers there. The
		// movement component's sprites must already be collected by its initialize.
		initialize_pointers();
		
		start_extras();
	}
	
	void Update()
	{
		if(attacking)
		{
			update_attack();
		}
		
		if( ATTACK_COUNTER > 0 )
		{
			// The shown counter is ATTACK_COUNTER minus turns taken. With 3 it shows 3, 2, 1, then
			// 3 again after update_attack_counter wraps the count.
			set_counter_value( ATTACK_COUNTER - grid_object_movement.get_turns_since_last_falling() );
		}
		
		if( damage_delay > 0.0f )
		{
			update_enemy_damage_timer();
		}
		
		update_animation();
		
		update_extras();
		
	}
	
	
	private void initialize_pointers()
	{
		play_sound = GameObject.Find("GameManager").GetComponent<PlaySound>();
		battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();

		grid_object_movement = gameObject.GetComponent<GridObjectMovement>();
		level = GameObject.Find("LevelGrid").GetComponent<LevelGridManager>();
		
		attack_target_position = GameObject.Find("Player").transform.position;
		// Shifts the target left by (WIDTH - 1) / 2 cell widths, e.g. 1 unit for WIDTH 3 at x
		// scale 1. This puts the footprint's middle, not its first column, over the player.
		attack_target_position.x -= transform.localScale.x * (grid_object_movement.WIDTH - 1) * 0.5f;
		
		image = grid_object_movement.get_image_by_name("image");

		// Projectile sprites start fully transparent and become visible only during a projectile
		// flight.
		if(grid_object_movement.get_image_by_name("projectile") != null)
		{
			grid_object_movement.get_image_by_name("projectile").color = new Color(1.0f,1.0f,1.0f,0.0f);
		}
		if(grid_object_movement.get_image_by_name("projectile_start") != null)
		{
			grid_object_movement.get_image_by_name("projectile_start").color = new Color(1.0f,1.0f,1.0f,0.0f);
		}
		
		counter = grid_object_movement.get_image_by_name("counter");
		set_counter_value(ATTACK_COUNTER);

		damage_delay = 0.0f;
		damage_amount = 0;

		animation_timer = 0.0f;

		// Each instance gets a slightly different idle period, so copies of the same enemy do not
		// animate in step.
		IDLE_ANIMATION_TIME += Random.Range(-0.1f, 0.1f); // a little random change to idle animation time
		
		state = gridobject_states.idle;
	}
	
	private void update_animation()
	{
		if(state == gridobject_states.idle)
		{
			set_animation_frame( IDLE_ANIMATION_TIME, idle_animation);
			
			// Idle and attack animations loop by restarting the timer once it reaches their
			// length. The dying animation does not loop and stays on its last frame.
			if(animation_timer >= IDLE_ANIMATION_TIME)
			{
				animation_timer = 0.0f;
			}
		}
			
		if(state == gridobject_states.attacking)
		{
			set_animation_frame( ATTACK_ANIMATION_TIME, attack_animation);

			if(animation_timer >= ATTACK_ANIMATION_TIME)
			{
				animation_timer = 0.0f;
			}
		}
		
		if(state == gridobject_states.dying)
		{
			set_animation_frame( DYING_ANIMATION_TIME, dying_animation);
		}

		// enemy returns to death...
		if(state != gridobject_states.dying && HEALTH == 0)
		{
			// HEALTH is clamped at zero when damage lands, so this equality catches the death
			// once. The movement component receives the dying animation's length, so the object
			// leaves the grid when the animation ends.
			state = gridobject_states.dying;
			animation_timer = 0.0f;
			grid_object_movement.destroy_this_enemy(DYING_ANIMATION_TIME);
		}
	}
	
	
	/// <summary>
	/// Advances the turn count by one and returns whether it did. Only objects with a positive
	/// ATTACK_COUNTER on a row below NUMBER_OF_ATTACK_ROWS advance.
	/// </summary>
	public bool update_attack_counter()
	{		
		damage_amount = 0;
		bool outcome = false;
		
		if(ATTACK_COUNTER > 0 && grid_object_movement.get_y() < NUMBER_OF_ATTACK_ROWS)
		{
			outcome = true;
		}
		
		if(outcome == true)
		{
			// The old and new values are one less than the shown counter. With ATTACK_COUNTER 3
			// and two turns taken, old is 0; the count reaches 3 and wraps to 0, so new is 2.
			int old_counter_value = ATTACK_COUNTER - grid_object_movement.get_turns_since_last_falling() - 1;

			// word of the day: TICK 
			grid_object_movement.set_turns_since_last_falling( grid_object_movement.get_turns_since_last_falling() + 1 );
			
			// when counter reaches the end, set it to zero
			if(grid_object_movement.get_turns_since_last_falling() >= ATTACK_COUNTER)
			{
				grid_object_movement.set_turns_since_last_falling(0);
			}
			
			int new_counter_value = ATTACK_COUNTER - grid_object_movement.get_turns_since_last_falling() - 1;
						
			if(turn_change_effect != null && ATTACK_COUNTER > 0)
			{
				GameObject effect = GameObject.Instantiate(turn_change_effect);
				effect.GetComponent<EnemyTurnChangeEffect>().initialize(grid_object_movement.get_x(), grid_object_movement.get_y(), old_counter_value, new_counter_value);
			}

		}

		return outcome;
	}
	
	
	public bool will_attack_on_this_turn()
	{
		// True when exactly one turn remains, the same moment set_counter_value tints the image
		// red, e.g. ATTACK_COUNTER 3 after two turns.
		if(ATTACK_COUNTER - grid_object_movement.get_turns_since_last_falling() == 1)
		{
			return true;
		}
		return false;
	}
	
	
	private void set_counter_value(int value)
	{
		if(counter != null)
		{
			// Values outside 1 to counter_numbers.Length - 1 leave the counter sprite as it is but
			// still set the tint. This runs every frame while ATTACK_COUNTER is positive, so the
			// tint is reapplied continuously.
			if(value >= 1 && value < counter_numbers.Length)
			{
				counter.sprite = counter_numbers[value];
			}
			
			if(value == 1)
			{
				image.color = new Color(1.0f, 0.2f, 0.2f); // red alert
			}
			else
			{
				image.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}			
		}
	}
	
	
	private void set_animation_frame(float ANIMATION_LENGTH, Sprite[] sprites)
	{	
		animation_timer += CustomTime.deltaTime;
		
		// Maps elapsed time to a frame and then clamps it. For example, 4 sprites over 0.8 s at
		// 0.3 s give 4 * 0.3 / 0.8 = 1.5, which is frame 1.
		int sprite_index = (int) (sprites.Length * animation_timer / ANIMATION_LENGTH);
		if(sprite_index < 0){sprite_index = 0;}
		if(sprite_index > sprites.Length - 1){sprite_index = sprites.Length - 1;}
		
		image.sprite = sprites[sprite_index];
	}
	
	public void attack(float pre_delay)
	{
		
		// Calls made while an attack is already running, or when the counter is not on its last
		// turn, do nothing.
		if( will_attack_on_this_turn() == true && attacking == false )
		{
			attacking = true;
			// A negative timer makes update_attack wait pre_delay seconds before it calls
			// starting_attack.
			attack_animation_timer = - pre_delay;
			damage_done_to_player = false;
			attack_start_position = image.transform.position;
			
			// The offset is measured from the image before the projectile start replaces
			// attack_start_position, so the shadow stays tied to the image.
			shadow_position = grid_object_movement.get_image_by_name("shadow").transform.position - attack_start_position;
			
			if(ATTACK_STYLE == 2)
			{
				attack_start_position = grid_object_movement.get_image_by_name("projectile_start").transform.position;
			}
	
		}
	}
	

	public bool get_shield()
	{
		return SHIELD;
	}

	public bool get_attacking()
	{
		return attacking;
	}


	
	private void update_attack()
	{
		// A timer at or below zero means the pre-delay is still running (else branch).
		// starting_attack fires once, on the frame the timer crosses zero.
		if(attack_animation_timer > 0.0f)
		{
			if(ATTACK_STYLE == 1)
			{
				// ATTACK TYPE 1: jump first about 30 centimeters towards player...
		
				float lerp_ratio = 0.0f;
					
				if(attack_animation_timer < ATTACK_MOVEMENT_HITPOINT)
				{
					grid_object_movement.set_image_layer("image", SPRITELAYER_ATTACKING);
					lerp_ratio = attack_animation_timer / ATTACK_MOVEMENT_HITPOINT;
				}
				else // ... then circle back to starting position
				{
					grid_object_movement.set_image_layer("image", SPRITELAYER_RETURNING);
					// The return phase maps the remaining 0.7 s to r from 0 to 1. cos(r * pi / 2)
					// then eases the position from the target back to the start; at r 0.5 the
					// image is still about 71 percent of the way toward the target.
					lerp_ratio = (attack_animation_timer - ATTACK_MOVEMENT_HITPOINT) / (ATTACK_MOVEMENT_TIME - ATTACK_MOVEMENT_HITPOINT);
		
					lerp_ratio = Mathf.Cos(lerp_ratio * 0.5f * 3.14159f);
				}
				
				image.transform.position = attack_target_position * lerp_ratio + attack_start_position * (1.0f - lerp_ratio);
				grid_object_movement.get_image_by_name("shadow").transform.position = image.transform.position + shadow_position;
				
				attack_animation_timer += CustomTime.deltaTime;
				
				// make damage to player
				if(damage_done_to_player == false && attack_animation_timer > ATTACK_MOVEMENT_HITPOINT)
				{
					// The flag makes the hit land only once, on the first frame after 0.3 s.
					make_damage_to_player();
				}
				
				// attack is over
				if(attack_animation_timer > ATTACK_MOVEMENT_TIME)
				{
					// Snaps back so the image and shadow end exactly where they started.
					attack_animation_timer = ATTACK_MOVEMENT_TIME;
					attacking = false;
					
					image.transform.position = attack_start_position;
					
					grid_object_movement.get_image_by_name("shadow").transform.position = image.transform.position + shadow_position;
					
				}
			}
			else if (ATTACK_STYLE == 2)
			{
				// ATTACK TYPE 2: launch a little projectile
				
				SpriteRenderer projectile = grid_object_movement.get_image_by_name("projectile");
				Transform alter_ego = grid_object_movement.get_image_by_name("projectile_start").transform;
				
				float lerp_ratio = 0.0f;
					
				if(attack_animation_timer < 0.0f)
				{
					projectile.color = new Color(1.0f,1.0f,1.0f,0.0f);
				}
				else if(attack_animation_timer < 0.5f)
				{
					projectile.transform.rotation = Quaternion.Euler(new Vector3(0.0f,0.0f, get_attack_angle()+90.0f));
		
					projectile.color = new Color(1.0f,1.0f,1.0f,1.0f);
					
					grid_object_movement.set_image_layer("projectile", SPRITELAYER_ATTACKING);
					// The flight takes a fixed 0.5 s whatever the distance.
					lerp_ratio = attack_animation_timer / 0.5f;
				}
				else
				{
					if(damage_done_to_player == false)
					{
						make_damage_to_player();
					}
					// After the hit the attack ends. lerp_ratio stays 0 below, which returns the
					// hidden projectile to the start at its base scale.
					attacking = false;
					projectile.color = new Color(1.0f,1.0f,1.0f,0.0f);
				}
				
				projectile.transform.position = attack_target_position * lerp_ratio + attack_start_position * (1.0f - lerp_ratio);
				// 1 + sin(pi * r) makes the projectile twice its base scale at mid-flight and base
				// scale at both ends.
				projectile.transform.localScale = alter_ego.localScale * (1.0f + 1.0f * Mathf.Sin(lerp_ratio * 3.14159f));
				attack_animation_timer += CustomTime.deltaTime;
			}
		}
		else
		{
			attack_animation_timer += CustomTime.deltaTime;
			if( attack_animation_timer > 0.0f )
			{
				starting_attack();
			}

		}
		
		// Called every frame while an attack runs, including during the pre-delay.
		battle.stay_in_battle_state(7);
		
	}
	

	private void make_damage_to_player()
	{		
		// The player is looked up by name on every hit. damaging_player_extras runs after the
		// damage has already been applied.
		GameObject player = GameObject.Find("Player");
		PlayerScript playerscript = player.GetComponent<PlayerScript>();
		
		playerscript.hurt_player(ATTACK_POWER);
		damage_done_to_player = true;
		
		damaging_player_extras();
	}

	public int get_health()
	{
		return HEALTH;
	}
	
	public void gridobject_takes_damage(int amount, float delay, int grid_x, int grid_y)
	{
		// Schedules a hit instead of applying it. A second call before the delay runs out replaces
		// the pending amount and delay instead of adding to them. grid_x and grid_y matter only
		// for MustAttackAllSquares, which receives the hit cell's offset from this object's origin
		// cell.
		bool take_damage_now = true;
		
		// checker: if square does not need damage, then don't take it 
		MustAttackAllSquares stubborn = gameObject.GetComponent<MustAttackAllSquares>();
		if(stubborn != null)
		{
			stubborn.take_damage(grid_x - grid_object_movement.get_x(), grid_y - grid_object_movement.get_y());
			take_damage_now = stubborn.are_all_squares_damaged();
		}
		
		if(take_damage_now == true)
		{
			damage_amount = amount;
			damage_delay = delay;
			// Zero is raised to 0.01 s because Update runs the damage timer only while
			// damage_delay is above zero.
			if(damage_delay == 0.0f)
			{
				damage_delay = 0.01f;
			}
			
			Debug.Log("gridobject: TAKES DAMAGE! delay=" + damage_delay);
		}
		
	}
	
	private void update_enemy_damage_timer()
	{
		damage_delay -= CustomTime.deltaTime;
		if(damage_delay < 0.0f)
		{
			Debug.Log("gridobject: UPDATEING DAMAGE TIMER! delay=" + damage_delay);
			damage_delay = 0.0f;
			HEALTH -= damage_amount;
			// Clamping keeps HEALTH at exactly zero so that update_animation's equality test
			// starts the death.
			if(HEALTH < 0)
			{
				HEALTH = 0;
			}
			// The hurt sound needs positive damage. The hurt effect and taking_damage_extras run
			// on every expired timer, including zero damage.
			if(damage_amount > 0)
			{
				play_sound.playOnce(1);
			}
			
			GameObject effect = GameObject.Instantiate(hurt_animation);
			effect.transform.position = this.transform.position;
			
			taking_damage_extras();
		}
	}
	
	

	private float get_angle(Vector3 vector)
	{
		// Returns the direction in radians from 0 to 2 pi and uses the sign of x because Atan
		// alone covers only half the circle. (-1, -1) gives 0.785 + 3.142 = 3.927, and (1, -1)
		// gives -0.785 + 6.283 = 5.498. When x is 0, it returns pi/2 for positive y and 3pi/2
		// otherwise, including the zero vector.
		float x = vector.x;
		float y = vector.y;

		float angle = 0.0f;
		
		if(x > 0.0f)
		{
			angle = Mathf.Atan(y/x);
		}
		else if(x < 0.0f)
		{
			angle = Mathf.Atan(y/x) + 3.14159f;
		}
		else
		{
			if(y > 0.0)
			{
				angle = 1.570795f;
			}
			else
			{
				angle = 4.712385f;
			}
		}
		
		if(angle < 0.0f)
		{
			angle += 2.0f*3.14159f;
		}
		
		return angle;
	}
	
	
	///////////////////////////////////////////////
	// overridable functions:
	///////////////////////////////////////////////
	
	public virtual void start_extras()
	{
	}
	public virtual void update_extras()
	{
	}
	public virtual void starting_attack()
	{
		// Default attack sound. An override that does not call the base method does not play it.
		play_sound_effect(4);
	}
	public virtual void damaging_player_extras()
	{
	}
	public virtual void taking_damage_extras()
	{
	}

	///////////////////////////////////////////////
	// getters for the child classes
	///////////////////////////////////////////////
	
	public void play_sound_effect(int index)
	{
		play_sound.playOnce(index);
	}

	public GridObjectMovement get_grid_object_movement()
	{
		return grid_object_movement;
	}
	
	public LevelGridManager get_grid_manager()
	{
		return level;
	}
	
	public Vector3 get_attack_start_position()
	{
		return attack_start_position;
	}

	public Vector3 get_attack_target_position()
	{
		return attack_target_position;
	}

	public float get_attack_angle()
	{
		// Converted to degrees, so a target straight above the start gives 90.
		return get_angle(attack_target_position - attack_start_position) * 180.0f / 3.14159f;
	}
	
	
	///////////////////////////////////////////////
	// Constants
	///////////////////////////////////////////////
	
	private enum gridobject_states{idle, attacking, dying, other};
}
