using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static BattleJobsTests;

// Levels in the real BattleScene: LevelDatabase data and errors, LevelGridManager grid,
// arrivals and victory. The splash screen's test keys open a level as the game does (stage key, then
// the level's number; 0 is level 10), E the endless mode.
public class LevelTests
{
    static LevelGridManager Grid => GameObject.Find("LevelGrid").GetComponent<LevelGridManager>();

    static int Wins(string log) => Regex.Matches(log, "WIN!").Count;

    static string Kind(int x, int y) => Grid.get_grid_object(x, y).name.Replace("(Clone)", "");

    [Fact]
    public void LevelLoadsIntoGridAndBadOrUnknownLevelsGiveErrors()
    {
        EngineHost.Reset();
        Assert.Contains("level 1 'Tutorial 1' size=5 victory=KILL_X_ENEMIES", Battle("A", "1"));
        Assert.Equal(5, Grid.get_level_size());
        Assert.True(Grid.get_grid(2, 0) && Grid.get_grid(2, 1));
        Assert.False(Grid.get_grid(2, 2) || Grid.get_grid(1, 0) || Grid.get_grid(2, -1) || Grid.get_grid(5, 0));
        Assert.Equal("archer", Kind(2, 1));
        Assert.Null(Grid.get_grid_object(2, -1));
        Assert.Equal(Grid.get_grid_position(2, 1), Grid.get_grid_object(2, 1).transform.position);

        // an unknown id leaves size as passed
        int size = 1, arrivals = 0;
        int[,] cells = new int[1, 1];
        int[] next = new int[1];
        string name = "", error = "";
        var victory = LevelDatabase.VICTORY_CONDITION.NOT_SET;
        Grid.GetComponent<LevelDatabase>().load_level(11, ref size, ref cells, ref arrivals, ref next, ref victory, ref name, ref error);
        Assert.Equal(1, size);
        Assert.Equal("no level 11", error);

        // a malformed row: the battle says what is wrong
        var levels = (System.Array)typeof(LevelDatabase).GetField("levels", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        object first = levels.GetValue(0);
        string[] rows = (string[])first.GetType().GetField("rows").GetValue(first);
        string saved = rows[3];
        rows[3] = "--Q--";
        try
        {
            Assert.Contains("LevelGridManager: ERROR! level 1: unknown character 'Q' at row 4, column 3", Start.Command("scene BattleScene"));
        }
        finally
        {
            rows[3] = saved;
            EngineHost.Reset();
        }
    }

    [Fact]
    public void EachVictoryConditionCallsPlayerWinOnceWhenMet()
    {
        // tutorial 1: kill 2 enemies; tutorial 7: free 1 hostage; tutorial 10: kill the boss
        foreach (string level in new[] { "1", "7", "0" })
        {
            EngineHost.Reset();
            Battle("A", level);
            if (level != "7") LevelGridManager.add_enemy_killed();
            else LevelGridManager.add_hostage_killed();
            Assert.Equal(0, Wins(Start.Command("wait 1")));
            if (level == "1") LevelGridManager.add_enemy_killed();
            if (level == "7") LevelGridManager.add_freed_hostage();
            if (level == "0") LevelGridManager.add_boss_killed();
            Assert.Equal(1, Wins(Start.Command("wait 2")));
        }
        EngineHost.Reset();
    }

    [Fact]
    public void ArrivalDropsInWhenTheTopRowFrees()
    {
        EngineHost.Reset();
        Battle("A", "4");   // one archer arrives
        for (int x = 0; x < 5; x++) Grid.set_grid(x, 4, true);
        Start.Command("click GoButton");
        Start.Command("wait 8");
        Assert.Null(Grid.get_grid_object(3, 4));
        Assert.Equal(3, Object.FindObjectsOfType<GridObjectMovement>().Length);

        Grid.set_grid(3, 4, false);
        Start.Command("click GoButton");
        Start.Command("wait 8");
        Assert.Equal(4, Object.FindObjectsOfType<GridObjectMovement>().Length);
        Assert.Equal("archer", Kind(3, 0));
        EngineHost.Reset();
    }

    [Fact]
    public void EndlessIdLoadsAGeneratedLevelWithTheAlgorithmsTargets()
    {
        // a seed that makes a kill-x-enemies level: with 0 wins a full 5x5 grid and two arriving
        // archers, but only two kills to win
        string log = "";
        for (int seed = 0; seed < 20 && !log.Contains("victory=KILL_X_ENEMIES"); seed++)
        {
            EngineHost.Reset();
            Start.Boot(true, false, null);
            Random.InitState(seed);
            log = Start.Command("key E") + Start.Command("wait 4");
        }
        Assert.Contains("level 981 'Endless 1' size=5 victory=KILL_X_ENEMIES", log);
        for (int x = 0; x < 5; x++) Assert.True(Grid.get_grid(x, 4));
        LevelGridManager.add_enemy_killed();
        Assert.Equal(0, Wins(Start.Command("wait 1")));
        LevelGridManager.add_enemy_killed();
        Assert.Equal(1, Wins(Start.Command("wait 1")));
        EngineHost.Reset();
    }
}
