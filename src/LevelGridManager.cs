using UnityEngine;

/// <summary>
/// The battle grid: which cells are taken and by what, where each cell lies in the world, the
/// arrivals still to come and the victory counters. The object's position is the centre of the
/// grid and its scale x the width of the whole grid; y = -1 is the player's row below it.
/// </summary>
public class LevelGridManager : MonoBehaviour
{
	private LevelDatabase database;
	private BattleManager battle;

	private int level_size;
	private bool[,] grid;
	private GameObject[,] grid_objects;

	private int number_of_arrivals;
	private int[] arrivals;
	private int next_arrival;

	private LevelDatabase.VICTORY_CONDITION victory;
	private bool victory_reached;

	private static bool grid_clock = true;
	private static int enemies_killed;
	private static int bosses_killed;
	private static int hostages_killed;
	private static int freed_hostages;
	private static int enemies_to_kill;
	private static int hostages_to_free;

	void Update()
	{
		drop_next_arrival();
		check_victory();
	}

	public void instantiate_level(int id)
	{
		database = gameObject.GetComponent<LevelDatabase>();
		battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();

		// Reset before loading: an endless level sets its own targets while it is made.
		enemies_killed = 0;
		bosses_killed = 0;
		hostages_killed = 0;
		freed_hostages = 0;
		enemies_to_kill = 0;
		hostages_to_free = 0;
		grid_clock = true;
		victory_reached = false;

		int[,] level = new int[1, 1];
		string level_name = string.Empty;
		string error = string.Empty;
		level_size = 0;
		number_of_arrivals = 0;
		arrivals = new int[0];
		next_arrival = 0;
		victory = LevelDatabase.VICTORY_CONDITION.NOT_SET;
		database.load_level(id, ref level_size, ref level, ref number_of_arrivals, ref arrivals, ref victory, ref level_name, ref error);
		if (error != string.Empty)
		{
			Debug.Log("LevelGridManager: ERROR! level " + id + ": " + error);
		}
		Debug.Log("LevelGridManager: level " + id + " '" + level_name + "' size=" + level_size + " victory=" + victory);

		grid = new bool[level_size, level_size];
		grid_objects = new GameObject[level_size, level_size];

		int enemies = 0;
		int hostages = 0;
		for (int y = 0; y < level_size; y++)
		{
			for (int x = 0; x < level_size; x++)
			{
				if (level[x, y] >= 0)
				{
					GridObjectMovement movement = Instantiate(database.enemies[level[x, y]]).GetComponent<GridObjectMovement>();
					movement.initialize(x, y, this);
					if (movement.get_existence() && movement.this_is_enemy) enemies++;
					if (movement.get_existence() && movement.this_is_hostage) hostages++;
				}
			}
		}
		for (int i = 0; i < number_of_arrivals; i++)
		{
			GridObjectMovement movement = database.enemies[arrivals[i]].GetComponent<GridObjectMovement>();
			if (movement.this_is_enemy) enemies++;
			if (movement.this_is_hostage) hostages++;
		}

		// Targets the level did not set are all of its enemies and hostages.
		if (enemies_to_kill == 0)
		{
			enemies_to_kill = enemies;
		}
		if (hostages_to_free == 0)
		{
			hostages_to_free = hostages;
		}
	}

	/// <summary>
	/// While the enemies collapse, the next arrival drops in at the top row, in the free place
	/// nearest the middle.
	/// </summary>
	private void drop_next_arrival()
	{
		if (next_arrival >= number_of_arrivals || battle.get_battle_state() != BattleManager.STATE_ENEMIES_COLLAPSE)
		{
			return;
		}
		GameObject prefab = database.enemies[arrivals[next_arrival]];
		int width = prefab.GetComponent<GridObjectMovement>().WIDTH;
		int middle = (level_size - width) / 2;
		for (int d = 0; d < level_size * 2; d++)
		{
			// middle, one right, one left, two right...
			int x = middle + ((d % 2 == 0) ? -d / 2 : (d + 1) / 2);
			bool room = x >= 0 && x + width <= level_size;
			for (int i = 0; room && i < width; i++)
			{
				if (get_grid(x + i, level_size - 1))
				{
					room = false;
				}
			}
			if (room)
			{
				Instantiate(prefab).GetComponent<GridObjectMovement>().initialize(x, level_size - 1, this);
				next_arrival++;
				return;
			}
		}
	}

	private void check_victory()
	{
		if (victory_reached)
		{
			return;
		}
		if ((victory == LevelDatabase.VICTORY_CONDITION.KILL_X_ENEMIES && enemies_killed >= enemies_to_kill)
			|| (victory == LevelDatabase.VICTORY_CONDITION.FREE_X_HOSTAGES && freed_hostages >= hostages_to_free)
			|| (victory == LevelDatabase.VICTORY_CONDITION.KILL_BOSS && bosses_killed > 0))
		{
			victory_reached = true;
			Debug.Log("LevelGridManager: victory " + victory + " killed=" + enemies_killed + " bosses=" + bosses_killed + " freed=" + freed_hostages + " hostages killed=" + hostages_killed);
			battle.playerWin();
		}
	}

	public int get_level_size()
	{
		return level_size;
	}

	private bool inside(int x, int y)
	{
		return x >= 0 && x < level_size && y >= 0 && y < level_size;
	}

	public bool get_grid(int x, int y)
	{
		return inside(x, y) && grid[x, y];
	}

	// Cells outside the grid, such as the top of a tall arrival, are not kept.
	public void set_grid(int x, int y, bool value)
	{
		if (inside(x, y))
		{
			grid[x, y] = value;
		}
	}

	public GameObject get_grid_object(int x, int y)
	{
		if (inside(x, y))
		{
			return grid_objects[x, y];
		}
		return null;
	}

	public void set_grid_object(int x, int y, GameObject value)
	{
		if (inside(x, y))
		{
			grid_objects[x, y] = value;
		}
	}

	public Vector3 get_grid_position(int x, int y)
	{
		float cell = transform.localScale.x / level_size;
		return transform.position + new Vector3((x - (level_size - 1) * 0.5f) * cell, (y - (level_size - 1) * 0.5f) * cell, 0.0f);
	}

	public Vector3 get_grid_scale(int x, int y)
	{
		float cell = transform.localScale.x / level_size;
		return new Vector3(cell, cell, 1.0f);
	}

	/// <summary>
	/// A stopped clock holds every falling object where it is.
	/// </summary>
	public static void set_grid_clock(bool running)
	{
		grid_clock = running;
	}

	public static float get_grid_deltatime()
	{
		if (grid_clock)
		{
			return CustomTime.deltaTime;
		}
		return 0.0f;
	}

	public static void add_enemy_killed()
	{
		enemies_killed++;
	}

	public static void add_boss_killed()
	{
		bosses_killed++;
	}

	public static void add_hostage_killed()
	{
		hostages_killed++;
	}

	public static void add_freed_hostage()
	{
		freed_hostages++;
	}

	public static void set_enemies_to_kill(int value)
	{
		enemies_to_kill = value;
	}

	public static void set_hostages_to_free(int value)
	{
		hostages_to_free = value;
	}
}
