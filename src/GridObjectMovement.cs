/*
 * Keeps a multi-cell object's place in the LevelGridManager occupancy grid and animates it there.
 * When the row under its footprint is free, the object moves down one row in the grid at once, and
 * its transform eases after it, accelerating up to a speed cap. It also runs the dying sequence,
 * which clears the cells and reports kills to LevelGridManager, and it re-sorts its child sprites
 * by row so lower rows draw in front. initialize must be called right after instantiation, and
 * GridObject reads its position, turn count and named sprites.
 */
using UnityEngine;

public class GridObjectMovement : MonoBehaviour
{
	/// <summary>
	/// Footprint in cells, counted right and up from (x, y).
	/// </summary>
	public int     WIDTH;
	public int     HEIGHT;

	private LevelGridManager level;

	private int x;
	private int y;
	
	/// <summary>
	/// False when the footprint overlapped occupied cells or ran past the right edge at initialize.
	/// In that case the object is destroyed without claiming cells.
	/// </summary>
	private bool can_exist;
	private bool initialized;

	private const float MAX_SPEED = 4.0f;
	private const float ACCELERATION = 3.0f;
	private float falling_speed;
	private float falling_lerp; // alkaa ykkösestä ja kutistuu nollaan.
	private bool falling;
	/// <summary>
	/// Read and set by GridObject's attack counter. It is reset to 0 in initialize and otherwise
	/// changed only through set_turns_since_last_falling.
	/// </summary>
	private int turns_since_last_falling;
	
	private bool dying;
	private float dying_timer;
	private float DYING_TIME;
	public int DYING_STYLE; // 0: boss-style,  1: noni-style
	public bool this_is_enemy;
	public bool this_is_boss;
	public bool this_is_hostage;
	public GameObject effect_smoke;

	/// <summary>
	/// Set on the first frame after the dying time passes, so get_moment_of_death reports true one
	/// frame before the object leaves the grid.
	/// </summary>
	private bool dies_during_next_frame;
	
	private BattleManager battle;
	
	
	private SpriteRenderer[] images;
	private int[]       image_base_layers;
	private string[]    image_names;
	/// <summary>
	/// Counts the frames until row-based layering may be reapplied. set_image_layer sets it to 2,
	/// and update_image_layers lowers it by one every frame.
	/// </summary>
	private int layering_has_been_modified;
	private int previous_y_for_spritelayering = -999;
	
	private PlaySound play_sound;

	
	void Start()
	{
		// initialize must already have run when Start is called, or the object removes itself.
		if(initialized == false)
		{
			Destroy(gameObject);
		}
	}

	void Update()
	{
		if( falling ) // does not move in the first frame when starts falling
		{
			update_falling();
		}
		else
		{
			// A resting object checks the row below every frame, so it starts falling as soon as
			// those cells are freed.
			check_falling_into_next_tile();
		}
		
		
		if(dying)
		{
			update_dying_animation();
		}
		
		update_image_layers();
		
		// debug shortcut upon pressing 8+9 at the same time
		if(Application.platform != RuntimePlatform.Android && Input.GetKey(KeyCode.Alpha8) && Input.GetKey(KeyCode.Alpha9))
		{
			if(this_is_boss || this_is_enemy)
			{
				// For each frame both keys are held, each enemy or boss has a 1 in 10 chance to
				// start dying.
				if(Random.Range(0,10) == 0)
				{
					destroy_this_enemy(0.2f);
				}
			}
		}
	}

	public void initialize(int position_x, int position_y, LevelGridManager levelgridmanager)
	{
		level = levelgridmanager;
		x = position_x;
		y = position_y;
		transform.position = level.get_grid_position(x,y);
		// Scale is taken per cell from the level grid.
		transform.localScale = level.get_grid_scale(x,y);
		falling = false;
		falling_speed = 0.0f;
		falling_lerp = 0.0f;
		can_exist = true;

		dying = false;
		dies_during_next_frame = false;
		
		for(int i=0; i<WIDTH; i++)
		{
			for(int j=0; j<HEIGHT; j++)
			{
				// Any occupied cell in the WIDTH by HEIGHT footprint rules the object out.
				if(level.get_grid(x + i, y + j) == true)
				{
					can_exist = false;
				}
			}
		}
		
		// make sure object fits to screen
		if(x + WIDTH > level.get_level_size())
		{
			can_exist = false;
		}
		
		// Destroy takes effect at the end of the frame, so the rest of initialize still runs and
		// marks the object as initialized. Callers can check get_existence.
		if(can_exist == false)
		{
			Destroy(gameObject);
		}
		
		if(can_exist == true)
		{
			fill_grid();
		}
		
		turns_since_last_falling = 0;

		
		battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();

		play_sound = GameObject.Find("GameManager").GetComponent<PlaySound>();
		
		find_images();
		
		initialized = true;
	}
	
	public bool get_existence()
	{
		return can_exist;
	}

	public int get_turns_since_last_falling()
	{
		return turns_since_last_falling;
	}
	public void set_turns_since_last_falling(int value)
	{
		turns_since_last_falling = value;
	}
	
	// return true if it can still fall, false otherwise
	private bool check_falling_into_next_tile()
	{
		// Row 0 is the floor. Otherwise only the row directly under the footprint is tested,
		// across all WIDTH columns.
		if(y <= 0)
		{
			return false;
		}
		
		for(int i=0; i<WIDTH; i++)
		{
			if(level.get_grid(x + i, y - 1))
			{
				return false;
			}
		}
		
		// The grid cells move to the new row at once, before the transform does; update_falling
		// then eases the transform down.
		empty_grid();
		
		y--;
		
		fill_grid();
		
		falling = true;
		// Adding 1 instead of setting it keeps the overshoot when the fall continues: a lerp of
		// -0.05 becomes 0.95, so the motion carries on smoothly across rows.
		falling_lerp += 1.0f;

		int sound_index = Random.Range(0,3);
		if(sound_index == 0){ sound_index = 26;}
		else if(sound_index == 1){ sound_index = 42;}
		else if(sound_index == 2){ sound_index = 43;}
		play_sound.playOnce(sound_index);

		return true;
	}
	
	private void update_falling()
	{
		float deltatime = LevelGridManager.get_grid_deltatime();
		
		Vector3 world_position_top = level.get_grid_position(x, y+1);
		Vector3 world_position_bottom = level.get_grid_position(x, y);
		
		// Distance to the row above, so the speed below is in world units per second whatever the
		// cell size.
		float world_distance = Mathf.Sqrt((world_position_top.x - world_position_bottom.x) * (world_position_top.x - world_position_bottom.x) + (world_position_top.y - world_position_bottom.y) * (world_position_top.y - world_position_bottom.y));
		
		// how fast will it fall
		falling_speed += ACCELERATION * deltatime;
		// Speed grows by 3 per second up to a cap of 4. At the cap and a row distance of 1, each
		// row takes 0.25 s.
		if(falling_speed > MAX_SPEED)
		{
			falling_speed = MAX_SPEED;
		}
		falling_lerp -= falling_speed * deltatime / world_distance; // "distance" is "height"=1 except for diagonal movement it is something else
		// The next row is tried only once the lerp drops below zero. If that row is blocked the
		// fall ends here; otherwise the object continues into it without stopping.
		if(falling_lerp < 0.0f && check_falling_into_next_tile() == false)
		{
			falling_lerp = 0.0f;
			falling_speed = 0.0f;
			falling = false;
			
			if(effect_smoke != null)
			{
				GameObject smoke = Instantiate(effect_smoke);
				// Centres the smoke under the footprint: (WIDTH - 1) / 2 units to the right of the
				// origin cell and half a unit down.
				smoke.transform.position = transform.position + new Vector3((float)(WIDTH - 1)*0.5f, -0.5f, 0.0f);
				
				GameObject.Find("Main Camera").GetComponent<CameraMovementInBattle>().shake();
				
			}
		}
		
		// A lerp of 1 puts the object on the row above, and 0 puts it on its current row.
		transform.position = level.get_grid_position(x, y) * (1.0f - falling_lerp) + level.get_grid_position(x, y+1) * falling_lerp;
		
		battle.stay_in_battle_state(8);
	}
	
	private void update_dying_animation()
	{
		dying_timer += CustomTime.deltaTime;
		
		float dying_ratio = dying_timer / DYING_TIME;
	
		// Clamped to 0..1. A zero DYING_TIME gives 1 once any positive delta time has passed.
		if(dying_ratio < 0.0f){dying_ratio = 0.0f;}
		if(dying_ratio > 1.0f){dying_ratio = 1.0f;}
		
		if(DYING_STYLE == 1)
		{			
			// klunssaus maatä kohti
			Transform image = get_image_by_name("image").transform;		
			// A half-cosine curve from 0 to 1 makes the image tip to -90 degrees slowly at the
			// start and at the end.
			float rotation_ratio = ( 1.0f - Mathf.Cos(dying_ratio * 3.14159f) ) * 0.5f;		
			image.rotation = Quaternion.Euler(0.0f, 0.0f, rotation_ratio * (-90.0f));
			
			// tipahdus eteenpäin
			image.localPosition += new Vector3(0.0f, - ( dying_ratio - 0.5f ) * CustomTime.deltaTime * 2.0f, 0.0f);
		}
		
		// ---- VAIHTO SEURAAVAAN RUUTUUN ---
		if(dying_timer > DYING_TIME)
		{
			// Removal takes two steps. The first frame after DYING_TIME only raises
			// dies_during_next_frame; the next frame clears the grid, destroys the object and adds
			// to the matching kill counters.
			if(dies_during_next_frame == true)
			{
				empty_grid();
				Destroy(gameObject);
				
				if(this_is_enemy == true)
				{
					LevelGridManager.add_enemy_killed();
				}
				if(this_is_boss == true)
				{
					LevelGridManager.add_boss_killed();
				}
				if(this_is_hostage == true)
				{
					Debug.Log("objekti kohdassa "+x + "," + y + "  on hostage! tulee tappo.");
					LevelGridManager.add_hostage_killed();
				}
			}
			else
			{
				dies_during_next_frame = true;
			}
		}
		
		battle.stay_in_battle_state(8);
	}
	
	public bool get_moment_of_death() // returns TRUE if the gridobject is actually disppearing from the grid
	{
		return dies_during_next_frame;
	}
	
	private void empty_grid()
	{
		for(int i=0; i<WIDTH; i++)
		{
			for(int j=0; j<HEIGHT; j++)
			{
				level.set_grid(x + i, y + j, false);
				level.set_grid_object(x + i, y + j, null);
			}
		}
	}
	
	private void fill_grid()
	{
		for(int i=0; i<WIDTH; i++)
		{
			for(int j=0; j<HEIGHT; j++)
			{
				level.set_grid(x + i, y + j, true);
				level.set_grid_object(x + i, y + j, this.gameObject);
			}
		}
	}
	
	public void destroy_this_enemy(float DYING_ANIMATION_LENGTH)
	{
		// Only the first call counts. Later calls, even with a different length, are ignored.
		if(dying == false)
		{
			dying = true;
			DYING_TIME = DYING_ANIMATION_LENGTH;
			dying_timer = 0.0f;
			
			play_sound.playOnce(27);
		}
	}

	
	
	public int get_x()
	{
		return x;
	}
	
	public int get_y()
	{
		return y;
	}

	public Vector3 get_position()
	{
		return transform.position;
	}
	
	public bool get_falling()
	{
		return falling;
	}
	
	public void set_position(int new_x, int new_y)
	{
		// The whole WIDTH by HEIGHT footprint is checked, with this object's own cells emptied
		// first.
		empty_grid();
		bool fits = true;
		for(int i=0; i<WIDTH; i++)
		{
			for(int j=0; j<HEIGHT; j++)
			{
				if(level.get_grid(new_x + i, new_y + j)) { fits = false; }
			}
		}
		if(fits) // CHECK IF IT FITS TO THE GRID
		{
			x = new_x;
			y = new_y;
		}
		// Runs in both cases: it claims the new cells, or refills the old ones when the move did
		// not fit.
		fill_grid();
	}
	
	
	private void find_images()
	{
		// Collects SpriteRenderers only from direct children and grandchildren, in hierarchy
		// order, into fixed buffers of 100. It then copies the ones found into exact-size arrays,
		// together with each renderer's starting sortingOrder and object name.
		SpriteRenderer[] imageholder = new SpriteRenderer[100];
		int[]            layerholder = new int[100];
		string[]             nameholder = new string[100];
		
		int found_images = 0;
		
		for(int i=0; i<transform.childCount; i++)
		{
			Transform child1 = transform.GetChild(i);
 
			if(child1.GetComponent<SpriteRenderer>() != null)
			{
				imageholder[found_images] = child1.GetComponent<SpriteRenderer>();
				layerholder[found_images] = imageholder[found_images].sortingOrder;
				nameholder[found_images] =  child1.name;
				found_images++;
			}
			
			for(int j=0; j<child1.childCount; j++)
			{
				Transform child2 = child1.GetChild(j);
				
				if(child2.GetComponent<SpriteRenderer>() != null)
				{
					imageholder[found_images] = child2.GetComponent<SpriteRenderer>();
					layerholder[found_images] = imageholder[found_images].sortingOrder;
					nameholder[found_images] =  child2.name;
					found_images++;
				}				
			}
		}
		
		images = new SpriteRenderer[found_images];
		image_base_layers = new int[found_images];
		
		image_names = new string[found_images];
		
		for(int k=0; k<found_images; k++)
		{
			images[k] = imageholder[k];
			image_base_layers[k] = layerholder[k];
			image_names[k] = nameholder[k];
		}
		
	}
	
	private void update_image_layers()
	{
		if(initialized)
		{
			// Reapplies row layering on the first frame, on any row change, and once when the
			// counter from set_image_layer reaches 0. After a single set_image_layer call the
			// counter goes 2, 1, 0, and base layering returns on the third pass; calling it every
			// frame keeps the override.
			if( layering_has_been_modified == 0 || y != previous_y_for_spritelayering )
			{
				// Each row down raises the order by 5, so lower rows draw in front: row 2 gives
				// base - 10, and row 0 gives base.
				int layering_y = y * -5;
				previous_y_for_spritelayering = y;
				
				for(int i=0; i<images.Length; i++)
				{
					images[i].sortingOrder = layering_y + image_base_layers[i];
				}
			}
		}
		
		layering_has_been_modified--;
	}
	
	public void set_image_layer(string image_name, int layer)
	{
		// Changes every sprite with that name. The change lasts until update_image_layers
		// reapplies row layering.
		for(int k=0; k<images.Length; k++)
		{
			if(image_names[k] == image_name)
			{
				images[k].sortingOrder = layer;
			}				
		}
		
		layering_has_been_modified = 2;
	}
	
	public SpriteRenderer get_image_by_name(string image_name)
	{
		// Returns the first sprite with that name, or null when none matches.
		for(int k=0; k<images.Length; k++)
		{
			if(image_names[k] == image_name)
			{
				return images[k];
			}				
		}
		
		return null;
	}
}
