/*
 * Marks one cell of a movement path with an animated arrow segment. All instances share a static
 * grid of step indices: initialize stores this cell's index, then each Update looks for neighbours
 * holding index ±1 to choose a start, straight, curve or end sprite set and a rotation. Adding a
 * step re-arms a shared counter so that earlier segments recompute, letting an end piece become a
 * straight or a curve; clear_step_grid must run before a new path is laid.
 */
using UnityEngine;

public class GridMovementIndicator : MonoBehaviour {
	public Sprite[] start;
	public Sprite[] straight;
	public Sprite[] curve_left;
	public Sprite[] curve_right;
	public Sprite[] end;
	
	private const float SPEED = 5;
	
	private int frame = 0;
	
	private Sprite[] animation_type;
	
	private SpriteRenderer image;
	private bool initialized = false;
	
	private const int UP = 1;
	private const int DOWN = 2;
	private const int LEFT = 3;
	private const int RIGHT = 4;
	
	private int previous;
	private int next;
	
	/// <summary>
	/// Holds the step index for each shifted cell, with 0 meaning empty; because it is static it
	/// spans every indicator until clear_step_grid runs.
	/// </summary>
	private static int[,] grid = new int[15,16];
	private static int next_index = 1;
	/// <summary>
	/// Shared recompute budget: every set_direction_and_angle call by any instance spends one, so
	/// recomputing stops once the segments have settled.
	/// </summary>
	private static int set_directions_and_angles = 0;
	
	private int x;
	private int y;
	
	private int this_index;
	
	public void initialize(int xx, int yy)
	{
		// The offsets keep x-1 and y-1 non-negative; xx and yy up to 12 keep x+1 and y+1
		// inside the 15×16 grid.
		x = xx +1; // 移動した時に一つ右にシフトするため
		y = yy +2;
		
		// The counter is incremented before it is stored, so the first step after clear_step_grid
		// gets index 2 and the value 0 never marks a real step.
		next_index += 1;
		grid[x,y] = next_index;
		this_index = next_index;
		
		initialized = true;
		
		// Two calls per existing step re-arm the recompute, so the previous segment can see its
		// new neighbour.
		set_directions_and_angles = next_index * 2;
	}

	void Start ()
	{
		image = transform.Find("image").GetComponent<SpriteRenderer>();
		image.sprite = null;
		
		animation_type = start;
	}
	
	void Update ()
	{
		if(initialized)
		{
			// Driven by the shared CustomTime clock so all segments cycle together; for example,
			// time 1.3 × 5 = 6, and with 4 sprites that gives frame 2.
			frame = (int)(CustomTime.time * SPEED) % animation_type.Length;
			if(this_index > 1)
			{
				image.sprite = animation_type[frame];
			}
			else
			{
				image.sprite = null;
			}
			
			if(0 < set_directions_and_angles)
			{
				set_direction_and_angle();
			}
		}
	}
	
	private void set_direction_and_angle()
	{
		float angle = 0;
		
		// Up is y+1. The neighbour holding this_index - 1 gives the arrival side and the one
		// holding this_index + 1 gives the leaving side; 0 means no neighbour was found.
		if(grid[x,y+1] == this_index - 1)
		{
			previous = UP;
		}
		else if(grid[x,y-1] == this_index - 1)
		{
			previous = DOWN;
		}
		else if(grid[x-1,y] == this_index - 1)
		{
			previous = LEFT;
		}
		else if(grid[x+1,y] == this_index - 1)
		{
			previous = RIGHT;
		}
		else
		{
			previous = 0;
		}
		if(grid[x,y+1] == this_index + 1)
		{
			next = UP;
		}
		else if(grid[x,y-1] == this_index + 1)
		{
			next = DOWN;
		}
		else if(grid[x-1,y] == this_index + 1)
		{
			next = LEFT;
		}
		else if(grid[x+1,y] == this_index + 1)
		{
			next = RIGHT;
		}
		else
		{
			next = 0;
		}
		
		
		// animation_type と angle の処理
		if(previous == DOWN && next == UP)
		{
			animation_type = straight;
			angle = 0;
		}
		else if(previous == DOWN && next == DOWN)
		{
			animation_type = straight;
			angle = 0;
		}
		else if(previous == DOWN && next == LEFT)
		{
			animation_type = curve_left;
			angle = 0;
		}
		else if(previous == DOWN && next == RIGHT)
		{
			animation_type = curve_right;
			angle = 0;
		}
		else if(previous == UP && next == UP)
		{
			animation_type = straight;
			angle = 180;
		}
		else if(previous == UP && next == DOWN)
		{
			animation_type = straight;
			angle = 180;
		}
		else if(previous == UP && next == LEFT)
		{
			animation_type = curve_right;
			angle = 180;
		}
		else if(previous == UP && next == RIGHT)
		{
			animation_type = curve_left;
			angle = 180;
		}
		else if(previous == LEFT && next == UP)
		{
			animation_type = curve_left;
			angle = -90;
		}
		else if(previous == LEFT && next == DOWN)
		{
			animation_type = curve_right;
			angle = -90;
		}
		else if(previous == LEFT && next == LEFT)
		{
			animation_type = straight;
			angle = -90;
		}
		else if(previous == LEFT && next == RIGHT)
		{
			animation_type = straight;
			angle = -90;
		}
		else if(previous == RIGHT && next == UP)
		{
			animation_type = curve_right;
			angle = 90;
		}
		else if(previous == RIGHT && next == DOWN)
		{
			animation_type = curve_left;
			angle = 90;
		}
		else if(previous == RIGHT && next == LEFT)
		{
			animation_type = straight;
			angle = 90;
		}
		else if(previous == RIGHT && next == RIGHT)
		{
			animation_type = straight;
			angle = 90;
		}
		else if(previous == 0 && next == UP)
		{
			animation_type = start;
			angle = 0;
		}
		else if(previous == 0 && next == DOWN)
		{
			animation_type = start;
			angle = 180;
		}
		else if(previous == 0 && next == LEFT)
		{
			animation_type = start;
			angle = 90;
		}
		else if(previous == 0 && next == RIGHT)
		{
			animation_type = start;
			angle = -90;
		}
		else if(previous == UP && next == 0)
		{
			animation_type = end;
			angle = 180;
		}
		else if(previous == DOWN && next == 0)
		{
			animation_type = end;
			angle = 0;
		}
		else if(previous == LEFT && next == 0)
		{
			animation_type = end;
			angle = -90;
		}
		else if(previous == RIGHT && next == 0)
		{
			animation_type = end;
			angle = 90;
		}
		transform.rotation = Quaternion.Euler(0,0,angle);
		
		set_directions_and_angles--;
	}
	
	public static void clear_step_grid()
	{
		// Reset before a new path so that stale indices cannot match as neighbours, and restart
		// numbering so the next step gets 2.
		for(int i = 0; i < 15; i++)
		{
			for(int j = 0; j < 16; j++)
			{
				grid[i,j] = 0;
			}
		}
		next_index = 1;
	}
}
