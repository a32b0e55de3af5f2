/*
 * Generates a random endless-mode level from the UNDERWORLD_WINS cloud value. It picks a grid size
 * that grows with that value, then one of three victory conditions, each filling a char grid with
 * its own characters. It returns the rows, the condition and the next enemy array through ref
 * parameters. empty_grid marks every cell '-' first, which the boss branch relies on. The kill and
 * hostage branches also report their target count to LevelGridManager.
 */
using UnityEngine;

public class EndlessLevelAlgorithm : MonoBehaviour
{
    /// <summary>
    /// Labels for the selector values 0 to 2 tested below.
    /// </summary>
    private const int KILL_X_ENEMIES = 0;
    private const int SAVE_HOSTAGES = 1;
    private const int KILL_BOSS = 2;

    private static void empty_grid(ref char[,] grid)
    {
        for (int j = 0; j < grid.GetLength(0); j++)
        {
            for (int i = 0; i < grid.GetLength(1); i++)
            {
                grid[j, i] = '-';
            }
        }
    }

    private static string[] convert_char_to_string_array(char[,] grid)
    {
        // Builds one string per second index, reading the first index across, so char_grid[x, y]
        // is column x of row string y.
        string[] tmpgrid = new string[grid.GetLength(1)];
        for (int i = 0; i < grid.GetLength(1); i++)
        {
            tmpgrid[i] = string.Empty;
            for (int j = 0; j < grid.GetLength(0); j++)
            {
                tmpgrid[i] += grid[j, i];
            }
        }
        return (tmpgrid);
    }

    public static void create_endless_level(ref string[] level,
        ref LevelDatabase.VICTORY_CONDITION victory_condition, ref LevelDatabase.ENEMIES[] next)
    {
        // get level difficulty
        int level_difficulty = CloudVariables.get_value(CloudVariables.UNDERWORLD_WINS);
        Debug.Log("generating endless level. level number=" + level_difficulty);

        // determine grid size
        int[] possible_grid_sizes = new int[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };
        for (int i = 0; i < possible_grid_sizes.Length; i++)
        {
            int key1 = (level_difficulty + i - possible_grid_sizes.Length - 2) - 0;
            int key2 = (level_difficulty + i - possible_grid_sizes.Length - 8) - 0;
            if ((key1 >= 0) && (key1 < possible_grid_sizes.Length))
            {
                possible_grid_sizes[i] = 7;
            }
            if ((key2 >= 0) && (key2 < possible_grid_sizes.Length))
            {
                possible_grid_sizes[i] = 9;
            }
        }
        int grid_size = possible_grid_sizes[Random.Range(0, possible_grid_sizes.Length)];

        // create grid
        char[,] char_grid = new char[grid_size, grid_size];
        empty_grid(ref char_grid);
        
        // select victory condition
        int victory_condition_selector = Random.Range(0, 3);
        //KILL_X_ENEMIES;
        if (victory_condition_selector == 0)
        {
            for (int j = 0; j < grid_size; j++)
            {
                for (int i = 0; i < grid_size; i++)
                {
                    char[] allowed_chars = new char[] { 'A', 'A', 'A', 'B', 'C', 'E' };
                    // 'A' fills half the draws on average, since it appears three times among six
                    // choices.
                    char_grid[j, i] = allowed_chars[Random.Range(0, allowed_chars.Length)];
                }
            }
            // Difficulty 0 asks for 2 kills, with one ARCHER in next per kill.
            int number_of_enemies_to_kill = level_difficulty + 2;
            next = new LevelDatabase.ENEMIES[number_of_enemies_to_kill];
            for (int i=0;i<number_of_enemies_to_kill;i++)
            {
                next[i] = LevelDatabase.ENEMIES.ARCHER;
            }
            victory_condition = LevelDatabase.VICTORY_CONDITION.KILL_X_ENEMIES;
            LevelGridManager.set_enemies_to_kill(number_of_enemies_to_kill);
        }
        else 

        //SAVE_HOSTAGES
        if (victory_condition_selector == 1)
        {
            // select number of hostages
            int number_of_hostages = level_difficulty + 1;
            // Hostages are capped at 30 percent of the cells, truncated: 7 on a 5x5 grid, 14 on
            // 7x7, 24 on 9x9.
            if (number_of_hostages>(int)(grid_size*grid_size*0.3))
            {
                number_of_hostages = (int)(grid_size * grid_size * 0.3);
            }

            // put hostages
            int counter = 0;
            // Hostages are never placed on the last row. Repeat picks are redrawn, and the free
            // cells (20, 42 or 72) always exceed the cap, so the loop can finish.
            while (counter<number_of_hostages)
            {
                int x = Random.Range(0, grid_size);
                int y = Random.Range(0, grid_size-1);
                if (char_grid[x,y]!='G')
                {
                    char_grid[x, y] = 'G';
                    counter++;
                }
            }

            next = new LevelDatabase.ENEMIES[number_of_hostages];
            for (int i=0;i<number_of_hostages;i++)
            {
                next[i] = LevelDatabase.ENEMIES.ARCHER;
            }
            victory_condition = LevelDatabase.VICTORY_CONDITION.FREE_X_HOSTAGES;
            LevelGridManager.set_hostages_to_free(number_of_hostages);

            // fill rest of the grid
            for (int j = 0; j < grid_size; j++)
            {
                for (int i = 0; i < grid_size; i++)
                {
                    // Hostages are placed before this pass, so every neighbour check below already
                    // sees all of them.
                    if (char_grid[j, i] != 'G')
                    {
                        char[] allowed_chars = new char[] { 'A', 'A', 'A', 'B', 'C', 'E', 'K' };
                        char_grid[j, i] = allowed_chars[Random.Range(0, allowed_chars.Length)];
                    }
                    // if current is 'K' but it is on the last row, or there is a hostage
                    // beside it or above it, then change current to 'A'.
                    if (char_grid[j, i] == 'K')
                    {
                        bool change_current = false;
                        if (i == grid_size - 1) change_current = true;
                        if (j > 0 && char_grid[j - 1, i] == 'G') change_current = true;
                        if (j < grid_size - 1 && char_grid[j + 1, i] == 'G') change_current = true;
                        if (i > 0 && char_grid[j, i - 1] == 'G') change_current = true;
                        if (change_current) char_grid[j, i] = 'A';
                    }
                }
            }
        } else 

        // KILL_BOSS
        if (victory_condition_selector == 2)
        {
            // One to four placement attempts for 2x2 blocks.
            int number_of_obstacles_to_create = Random.Range(1, 5);
            for (int i=0;i<number_of_obstacles_to_create;i++)
            {
                // x stops one short of the right edge and y starts at 1, so the block's cells at
                // x+1 and y-1 stay inside the grid.
                int x = Random.Range(0, grid_size-1);
                int y = Random.Range(1, grid_size);
                // Only fully empty areas take a block; overlapping attempts are skipped, so fewer
                // blocks than drawn may appear.
                if (char_grid[x,y]=='-' && char_grid[x + 1, y] == '-' && char_grid[x, y-1] == '-' && char_grid[x + 1, y-1] == '-')
                {
                    char_grid[x, y] = 'F';
                    char_grid[x + 1, y] = '+';
                    char_grid[x, y-1] = '+';
                    char_grid[x + 1, y-1] = '+';
                }
            }

            for (int i=0;i<grid_size;i++)
            {
                for (int j=0;j<grid_size;j++)
                {
                    if(char_grid[i,j]=='-')
                    {
                        char[] possible_chars = new char[] { 'K', 'A', 'B', 'C', 'E' };
                        // On the last row, 'K' is swapped for a second 'A'.
                        if (j==grid_size-1)
                        {
                            possible_chars[0] = 'A';
                        }
                        char_grid[i,j] = possible_chars[Random.Range(0, possible_chars.Length)];
                    }
                }
            }

            // next holds difficulty + 1 entries: random regular enemies followed by one boss in
            // the final slot. At difficulty 0 it holds only the boss.
            int number_of_enemies = level_difficulty + 1;
            next = new LevelDatabase.ENEMIES[number_of_enemies];
            for (int i=0;i<number_of_enemies-1;i++)
            {
                LevelDatabase.ENEMIES[] tmpenem = new LevelDatabase.ENEMIES[]
                {
                    LevelDatabase.ENEMIES.ARCHER,
                    LevelDatabase.ENEMIES.SAMURAI,
                    LevelDatabase.ENEMIES.BOMBMAN,
                    LevelDatabase.ENEMIES.SHIELD,
                    LevelDatabase.ENEMIES.SPEARMAN,
                };
                next[i] = tmpenem[Random.Range(0, tmpenem.Length)];
            }
            LevelDatabase.ENEMIES[] bosses = new LevelDatabase.ENEMIES[]
            {
                LevelDatabase.ENEMIES.EVILSANTA,
                LevelDatabase.ENEMIES.FOXBOSS
            };
            next[number_of_enemies - 1] = bosses[Random.Range(0, bosses.Length)];
            victory_condition = LevelDatabase.VICTORY_CONDITION.KILL_BOSS;
        }


        // convert chargrid to gridlevel
        level = convert_char_to_string_array(char_grid);
    }
}
