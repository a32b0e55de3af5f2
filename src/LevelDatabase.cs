using UnityEngine;

/// <summary>
/// Every level as rows of characters, top row first: '-' empty, 'A' 'B' 'C' 'E' the plain enemies,
/// 'K' bombman, 'G' hostage, 'F' the lower left corner of a 2x2 obstacle with '+' on its other cells.
/// Level ids are level + 20 * stage; stage 49 is the endless mode.
/// </summary>
public class LevelDatabase : MonoBehaviour
{
	// Indexes into enemies, which the scene fills in this order.
	public enum ENEMIES { ARCHER, SAMURAI, BOMBMAN, SHIELD, SPEARMAN, EVILSANTA, FOXBOSS, HOSTAGE, OBSTACLE }

	public enum VICTORY_CONDITION { NOT_SET, KILL_X_ENEMIES, FREE_X_HOSTAGES, KILL_BOSS }

	public GameObject[] enemies;

	private const int FIRST_ENDLESS_ID = 1 + 20 * 49;
	private const int LAST_LEVEL_ID = 60;

	private class LevelData
	{
		public int id;
		public string name;
		public VICTORY_CONDITION victory;
		public ENEMIES[] next;
		public string[] rows;

		public LevelData(int id, string name, VICTORY_CONDITION victory, ENEMIES[] next, params string[] rows)
		{
			this.id = id;
			this.name = name;
			this.victory = victory;
			this.next = next;
			this.rows = rows;
		}
	}

	private const VICTORY_CONDITION KILL = VICTORY_CONDITION.KILL_X_ENEMIES;
	private const VICTORY_CONDITION FREE = VICTORY_CONDITION.FREE_X_HOSTAGES;
	private const VICTORY_CONDITION BOSS = VICTORY_CONDITION.KILL_BOSS;
	private static readonly ENEMIES[] NONE = new ENEMIES[0];
	private const ENEMIES A = ENEMIES.ARCHER;
	private const ENEMIES B = ENEMIES.SAMURAI;
	private const ENEMIES E = ENEMIES.SPEARMAN;

	private static readonly LevelData[] levels = new LevelData[]
	{
		// tutorial: the hero starts below the middle column
		new LevelData(1, "Tutorial 1", KILL, NONE, "-----", "-----", "-----", "--A--", "--A--"),
		new LevelData(2, "Tutorial 2", KILL, NONE, "-----", "-----", "--A--", "--A--", "--A--"),
		new LevelData(3, "Tutorial 3", KILL, NONE, "-----", "-----", "-----", "-AAA-", "--A--"),
		new LevelData(4, "Tutorial 4", KILL, new ENEMIES[] { A }, "-----", "-----", "--B--", "--A--", "--A--"),
		new LevelData(5, "Tutorial 5", KILL, NONE, "-----", "-----", "--C--", "--A--", "--A--"),
		new LevelData(6, "Tutorial 6", KILL, NONE, "-----", "-----", "-A-A-", "-AAA-", "--A--"),
		new LevelData(7, "Tutorial 7", FREE, NONE, "-----", "-----", "--G--", "--A--", "--A--"),
		new LevelData(8, "Tutorial 8", KILL, NONE, "-----", "-----", "--E--", "-AAA-", "--A--"),
		new LevelData(9, "Tutorial 9", KILL, NONE, "-----", "-----", "--K--", "-AAA-", "-BAB-"),
		new LevelData(10, "Tutorial 10", BOSS, new ENEMIES[] { ENEMIES.EVILSANTA }, "-----", "-----", "-----", "-A-A-", "--A--"),
		// stage one
		new LevelData(21, "Stage 1 - 1", KILL, NONE, "-----", "-----", "-A-A-", "-AAA-", "--A--"),
		new LevelData(22, "Stage 1 - 2", KILL, new ENEMIES[] { A }, "-----", "-----", "--B--", "-ABA-", "-A-A-"),
		new LevelData(23, "Stage 1 - 3", FREE, NONE, "-----", "-----", "--G--", "-AAA-", "-A-A-"),
		new LevelData(24, "Stage 1 - 4", KILL, new ENEMIES[] { A, A }, "-----", "--A--", "-BAB-", "-AAA-", "--A--"),
		new LevelData(25, "Stage 1 - 5", KILL, NONE, "-----", "-----", "-CAC-", "-AAA-", "-A-A-"),
		new LevelData(26, "Stage 1 - 6", FREE, NONE, "-----", "-G-G-", "-A-A-", "-ABA-", "--A--"),
		new LevelData(27, "Stage 1 - 7", KILL, new ENEMIES[] { E }, "-----", "--E--", "-AEA-", "-BAB-", "--A--"),
		new LevelData(28, "Stage 1 - 8", KILL, NONE, "-----", "-----", "-AKA-", "-BAB-", "-A-A-"),
		new LevelData(29, "Stage 1 - 9", FREE, new ENEMIES[] { A }, "-----", "--G--", "-AAA-", "-BAB-", "-A-A-"),
		new LevelData(30, "Stage 1 - 10", BOSS, new ENEMIES[] { A, ENEMIES.FOXBOSS }, "-----", "-----", "-A-A-", "-BAB-", "--A--"),
		new LevelData(31, "Stage 1 - 11", KILL, NONE, "-----", "-A-A-", "-BAB-", "-AAA-", "-A-A-"),
		new LevelData(32, "Stage 1 - 12", FREE, NONE, "-----", "-G-G-", "-AAA-", "-ABA-", "--A--"),
		new LevelData(33, "Stage 1 - 13", KILL, new ENEMIES[] { A, A }, "-----", "--K--", "-AAA-", "-ECE-", "--A--"),
		new LevelData(34, "Stage 1 - 14", KILL, NONE, "-----", "-----", "-CKC-", "-AAA-", "-B-B-"),
		new LevelData(35, "Stage 1 - 15", FREE, new ENEMIES[] { A }, "-----", "--G--", "-AEA-", "-ACA-", "-A-A-"),
		new LevelData(36, "Stage 1 - 16", KILL, NONE, "-----", "-EAE-", "-BAB-", "-AKA-", "--A--"),
		new LevelData(37, "Stage 1 - 17", FREE, NONE, "-----", "-G-G-", "-AKA-", "-ABA-", "-A-A-"),
		new LevelData(38, "Stage 1 - 18", KILL, new ENEMIES[] { A, B }, "-----", "-AAA-", "-CBC-", "-AEA-", "-A-A-"),
		new LevelData(39, "Stage 1 - 19", FREE, NONE, "--G--", "-AAA-", "-BKB-", "-AAA-", "--A--"),
		new LevelData(40, "Stage 1 - 20", BOSS, new ENEMIES[] { A, B, ENEMIES.EVILSANTA }, "-----", "-----", "-AKA-", "-BAB-", "-A-A-"),
		// stage two
		new LevelData(41, "Stage 2 - 1", KILL, new ENEMIES[] { A }, "-----", "-AAA-", "-BCB-", "-AAA-", "-A-A-"),
		new LevelData(42, "Stage 2 - 2", KILL, NONE, "-----", "-----", "++-A-", "F+AA-", "--A--"),
		new LevelData(43, "Stage 2 - 3", FREE, NONE, "-----", "-G-G-", "-AAA-", "-ABA-", "-A-A-"),
		new LevelData(44, "Stage 2 - 4", KILL, new ENEMIES[] { A, A }, "-----", "-KAK-", "-AAA-", "-CBC-", "-A-A-"),
		new LevelData(45, "Stage 2 - 5", KILL, NONE, "-----", "---++", "-A-F+", "-AAA-", "--A--"),
		new LevelData(46, "Stage 2 - 6", FREE, new ENEMIES[] { E }, "-----", "-G-G-", "-AEA-", "-CAC-", "-A-A-"),
		new LevelData(47, "Stage 2 - 7", KILL, NONE, "-----", "-EKE-", "-ACA-", "-BAB-", "-A-A-"),
		new LevelData(48, "Stage 2 - 8", FREE, NONE, "--G--", "-AAA-", "-AKA-", "-BAB-", "-A-A-"),
		new LevelData(49, "Stage 2 - 9", KILL, new ENEMIES[] { A, A }, "-----", "++-++", "F+AF+", "-AAA-", "-A-A-"),
		new LevelData(50, "Stage 2 - 10", BOSS, new ENEMIES[] { A, B, ENEMIES.FOXBOSS }, "-----", "-----", "-AKA-", "-CBC-", "-A-A-"),
		new LevelData(51, "Stage 2 - 11", KILL, new ENEMIES[] { A }, "-----", "-AKA-", "-CAC-", "-EBE-", "-A-A-"),
		new LevelData(52, "Stage 2 - 12", FREE, NONE, "-----", "-GAG-", "-AEA-", "-CAC-", "-A-A-"),
		new LevelData(53, "Stage 2 - 13", KILL, NONE, "-----", "++---", "F+KA-", "-AAA-", "-BAB-"),
		new LevelData(54, "Stage 2 - 14", KILL, new ENEMIES[] { E, E }, "-----", "-AAA-", "-KCK-", "-AAA-", "-B-B-"),
		new LevelData(55, "Stage 2 - 15", FREE, NONE, "-G-G-", "-AKA-", "-AAA-", "-CAC-", "-A-A-"),
		new LevelData(56, "Stage 2 - 16", KILL, new ENEMIES[] { A, A }, "-----", "-EAE-", "-CKC-", "-BAB-", "-AEA-"),
		new LevelData(57, "Stage 2 - 17", FREE, NONE, "-----", "---++", "-G-F+", "-AAA-", "-ABA-"),
		new LevelData(58, "Stage 2 - 18", KILL, new ENEMIES[] { B, E }, "-----", "-AKA-", "-ECE-", "-BAB-", "-AAA-"),
		new LevelData(59, "Stage 2 - 19", FREE, NONE, "-G-G-", "-AEA-", "-CKC-", "-AAA-", "-A-A-"),
		new LevelData(60, "Stage 2 - 20", BOSS, new ENEMIES[] { A, B, E, ENEMIES.EVILSANTA }, "-----", "++-++", "F+AF+", "-AKA-", "-A-A-"),
	};

	/// <summary>
	/// Fills the level's grid (grid[x, y], y = 0 the bottom row, -1 empty, else an ENEMIES index),
	/// its arrivals, victory condition and name. An unknown id or a malformed level leaves size and
	/// grid as passed and tells why in error, which is empty for a good level.
	/// </summary>
	public void load_level(int id, ref int size, ref int[,] grid, ref int number_of_arrivals, ref int[] arrivals,
		ref VICTORY_CONDITION victory, ref string name, ref string error)
	{
		string[] rows = null;
		ENEMIES[] next = NONE;
		VICTORY_CONDITION condition = VICTORY_CONDITION.NOT_SET;
		error = string.Empty;

		if (id >= FIRST_ENDLESS_ID)
		{
			EndlessLevelAlgorithm.create_endless_level(ref rows, ref condition, ref next);
			name = "Endless " + (id - FIRST_ENDLESS_ID + 1);
		}
		else
		{
			for (int i = 0; i < levels.Length; i++)
			{
				if (levels[i].id == id)
				{
					rows = levels[i].rows;
					condition = levels[i].victory;
					next = levels[i].next;
					name = levels[i].name;
				}
			}
		}

		if (rows == null)
		{
			error = "no level " + id;
			return;
		}

		int[,] tmpgrid = null;
		error = read_rows(rows, ref tmpgrid);
		if (error != string.Empty)
		{
			return;
		}

		size = rows.Length;
		grid = tmpgrid;
		victory = condition;
		number_of_arrivals = next.Length;
		arrivals = new int[next.Length];
		for (int i = 0; i < next.Length; i++)
		{
			arrivals[i] = (int)next[i];
		}
	}

	/// <summary>
	/// Fills the arrays so that index i holds level id i, from 0 to the last defined id; ids with
	/// no level carry their error. Returns the length of the arrays.
	/// </summary>
	public int get_number_of_levels(ref int[] ids, ref string[] names, ref string[] errors)
	{
		int count = LAST_LEVEL_ID + 1;
		ids = new int[count];
		names = new string[count];
		errors = new string[count];
		for (int i = 0; i < count; i++)
		{
			int size = 0;
			int[,] grid = null;
			int number_of_arrivals = 0;
			int[] arrivals = null;
			VICTORY_CONDITION victory = VICTORY_CONDITION.NOT_SET;
			ids[i] = i;
			names[i] = string.Empty;
			load_level(i, ref size, ref grid, ref number_of_arrivals, ref arrivals, ref victory, ref names[i], ref errors[i]);
		}
		return count;
	}

	// ENEMIES index of a level character; -1 for an empty cell or the rest of a 2x2 obstacle, -2
	// for an unknown character.
	private static int get_kind(char c)
	{
		switch (c)
		{
			case '-': return -1;
			case '+': return -1;
			case 'A': return (int)ENEMIES.ARCHER;
			case 'B': return (int)ENEMIES.SAMURAI;
			case 'C': return (int)ENEMIES.SHIELD;
			case 'E': return (int)ENEMIES.SPEARMAN;
			case 'K': return (int)ENEMIES.BOMBMAN;
			case 'G': return (int)ENEMIES.HOSTAGE;
			case 'F': return (int)ENEMIES.OBSTACLE;
		}
		return -2;
	}

	// Character at grid cell (x, y), y = 0 being the last row; '-' outside the level.
	private static char get_char(string[] rows, int x, int y)
	{
		if (x < 0 || x >= rows.Length || y < 0 || y >= rows.Length)
		{
			return '-';
		}
		return rows[rows.Length - 1 - y][x];
	}

	/// <summary>
	/// Reads square rows into grid; returns what is wrong with them, or an empty string.
	/// </summary>
	private static string read_rows(string[] rows, ref int[,] grid)
	{
		int size = rows.Length;
		if (size < 2)
		{
			return "a level needs at least 2 rows";
		}
		for (int r = 0; r < size; r++)
		{
			if (rows[r].Length != size)
			{
				return "row " + (r + 1) + " is not " + size + " cells long";
			}
		}

		grid = new int[size, size];
		for (int y = 0; y < size; y++)
		{
			for (int x = 0; x < size; x++)
			{
				char c = get_char(rows, x, y);
				grid[x, y] = get_kind(c);
				string where = " at row " + (size - y) + ", column " + (x + 1);
				if (grid[x, y] == -2)
				{
					return "unknown character '" + c + "'" + where;
				}
				if (c == 'F' && (get_char(rows, x + 1, y) != '+' || get_char(rows, x, y + 1) != '+' || get_char(rows, x + 1, y + 1) != '+'))
				{
					return "'F' needs '+' right of it, above it and above right" + where;
				}
				if (c == '+' && get_char(rows, x - 1, y) != 'F' && get_char(rows, x, y - 1) != 'F' && get_char(rows, x - 1, y - 1) != 'F')
				{
					return "'+' is not beside an 'F'" + where;
				}
				// A bombman jumps as soon as it stands on the last row, and its blast would hit a
				// hostage beside it.
				if (c == 'K' && (y == 0 || get_char(rows, x - 1, y) == 'G' || get_char(rows, x + 1, y) == 'G' || get_char(rows, x, y + 1) == 'G'))
				{
					return "'K' on the last row or beside a hostage" + where;
				}
			}
		}
		return string.Empty;
	}
}
