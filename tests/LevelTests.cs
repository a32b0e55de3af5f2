using System.Reflection;
using UnityEngine;
using Xunit;

// Levels (issue 4): LevelDatabase data and errors, LevelGridManager grid, arrivals and victory.
public class LevelTests
{
    BattleManager battle;
    LevelGridManager grid;
    int wins;

    // The battle scene's LevelGrid (5 units wide, centred at the origin) with one prefab per
    // LevelDatabase.ENEMIES, and the BattleManager, Player and GameManager that the grid and its
    // objects talk to (their own Start and Update left off).
    void Build()
    {
        EngineHost.Reset();
        var gm = new GameObject("GameManager");
        var sound = gm.AddComponent<PlaySound>();
        foreach (string f in new[] { "audioPlayer", "audioPlayer2", "audioPlayer3", "audioPlayer4", "audioPlayer5" })
            Common.Set(sound, f, gm.AddComponent<AudioSource>());
        gm.AddComponent<CustomTime>();
        var player = new GameObject("Player").AddComponent<PlayerScript>();
        player.enabled = false;
        Common.Set(player, "play_sound", sound);
        battle = new GameObject("BattleManager").AddComponent<BattleManager>();
        battle.enabled = false;
        Common.Set(battle, "player", player);
        Common.Set(battle, "playSound", sound);

        var level = new GameObject("LevelGrid");
        level.transform.localScale = new Vector3(5, 5, 1);
        var database = level.AddComponent<LevelDatabase>();
        database.enemies = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            var kind = (LevelDatabase.ENEMIES)i;
            var prefab = EngineHost.Prefab(kind.ToString());
            var movement = prefab.AddComponent<GridObjectMovement>();
            bool big = kind == LevelDatabase.ENEMIES.EVILSANTA || kind == LevelDatabase.ENEMIES.FOXBOSS || kind == LevelDatabase.ENEMIES.OBSTACLE;
            movement.WIDTH = movement.HEIGHT = big ? 2 : 1;
            movement.this_is_boss = kind == LevelDatabase.ENEMIES.EVILSANTA || kind == LevelDatabase.ENEMIES.FOXBOSS;
            movement.this_is_hostage = kind == LevelDatabase.ENEMIES.HOSTAGE;
            movement.this_is_enemy = !big && !movement.this_is_hostage;
            database.enemies[i] = prefab;
        }
        grid = level.AddComponent<LevelGridManager>();
        wins = 0;
        Application.logMessageReceived += CountWins;
    }

    void CountWins(string condition, string stack, LogType type)
    {
        if (condition.StartsWith("WIN!")) wins++;
    }

    void Clean()
    {
        Application.logMessageReceived -= CountWins;
        LevelGridManager.set_grid_clock(true);
        foreach (var f in typeof(LevelGridManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            if (f.FieldType == typeof(int)) f.SetValue(null, 0);
        CustomTime.deltaTime = 0;
        CustomTime.time = 0;
        EngineHost.Reset();
    }

    static int Load(LevelDatabase db, int id, ref string error, ref LevelDatabase.VICTORY_CONDITION victory)
    {
        int size = 1, arrivals = 0;
        int[,] cells = new int[1, 1];
        int[] next = new int[1];
        string name = "";
        db.load_level(id, ref size, ref cells, ref arrivals, ref next, ref victory, ref name, ref error);
        return size;
    }

    [Fact]
    public void LevelLoadsIntoGridAndBadOrUnknownLevelsGiveErrors()
    {
        Build();
        try
        {
            grid.instantiate_level(1);
            Assert.Equal(5, grid.get_level_size());
            Assert.True(grid.get_grid(2, 0) && grid.get_grid(2, 1));
            Assert.False(grid.get_grid(2, 2) || grid.get_grid(1, 0) || grid.get_grid(2, -1) || grid.get_grid(5, 0));
            Assert.Equal("ARCHER", grid.get_grid_object(2, 1).name.Replace("(Clone)", ""));
            Assert.Null(grid.get_grid_object(2, -1));
            Assert.Equal(new Vector3(0, -1, 0), grid.get_grid_object(2, 1).transform.position);
            Assert.Equal(new Vector3(-2, -3, 0), grid.get_grid_position(0, -1));
            Assert.Equal(new Vector3(1, 1, 1), grid.get_grid_scale(0, 0));

            // every map point's level is good; index i of the lists is level id i
            var db = grid.GetComponent<LevelDatabase>();
            int[] ids = new int[1];
            string[] names = new string[1], errors = new string[1];
            Assert.Equal(61, db.get_number_of_levels(ref ids, ref names, ref errors));
            for (int id = 1; id <= 60; id++)
                Assert.Equal(id <= 10 || id > 20 ? "" : "no level " + id, errors[id]);

            string error = "";
            var victory = LevelDatabase.VICTORY_CONDITION.NOT_SET;
            Assert.Equal(1, Load(db, 11, ref error, ref victory));
            Assert.Equal("no level 11", error);

            var levels = (System.Array)typeof(LevelDatabase).GetField("levels", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object first = levels.GetValue(0);
            string[] rows = (string[])first.GetType().GetField("rows").GetValue(first);
            string saved = rows[3];
            rows[3] = "--Q--";
            try
            {
                Assert.Equal(1, Load(db, 1, ref error, ref victory));
                Assert.Equal("unknown character 'Q' at row 4, column 3", error);
            }
            finally { rows[3] = saved; }
        }
        finally { Clean(); }
    }

    [Fact]
    public void EachVictoryConditionCallsPlayerWinOnceWhenMet()
    {
        // tutorial 1: kill 2 enemies; tutorial 7: free 1 hostage; tutorial 10: kill the boss
        foreach (int id in new[] { 1, 7, 10 })
        {
            Build();
            try
            {
                grid.instantiate_level(id);
                if (id == 10) LevelGridManager.add_enemy_killed();
                if (id == 1) LevelGridManager.add_enemy_killed();
                if (id == 7) LevelGridManager.add_hostage_killed();
                EngineHost.Frame();
                Assert.Equal(0, wins);
                Assert.NotEqual(BattleManager.STATE_VICTORYANIMATION, battle.get_battle_state());

                if (id == 1) LevelGridManager.add_enemy_killed();
                if (id == 7) LevelGridManager.add_freed_hostage();
                if (id == 10) LevelGridManager.add_boss_killed();
                EngineHost.Frames(3);
                Assert.Equal(1, wins);
                Assert.Equal(BattleManager.STATE_VICTORYANIMATION, battle.get_battle_state());
            }
            finally { Clean(); }
        }
    }

    [Fact]
    public void ArrivalDropsInWhenTheTopRowFreesWhileEnemiesCollapse()
    {
        Build();
        try
        {
            grid.instantiate_level(4);   // one archer arrives
            for (int x = 0; x < 5; x++) grid.set_grid(x, 4, true);
            EngineHost.Frame();
            battle.set_battle_state(BattleManager.STATE_ENEMIES_COLLAPSE);
            EngineHost.Frame();
            Assert.Null(grid.get_grid_object(3, 4));

            grid.set_grid(3, 4, false);
            EngineHost.Frame();
            GameObject arrival = grid.get_grid_object(3, 4);
            Assert.Equal("ARCHER", arrival.name.Replace("(Clone)", ""));

            // it falls down column 3 to the bottom row; no second arrival comes
            EngineHost.Wait(5);
            Assert.Same(arrival, grid.get_grid_object(3, 0));
            Assert.False(grid.get_grid(3, 4));

            // kills count: the two archers and the samurai on the grid and the arrival
            foreach (var go in Object.FindObjectsOfType<GridObjectMovement>()) go.destroy_this_enemy(0f);
            EngineHost.Frames(3);
            Assert.Equal(1, wins);
        }
        finally { Clean(); }
    }

    [Fact]
    public void EndlessIdLoadsAGeneratedLevelWithTheAlgorithmsTargets()
    {
        Build();
        int saved = CloudVariables.get_value(CloudVariables.UNDERWORLD_WINS);
        CloudVariables.set_value(CloudVariables.UNDERWORLD_WINS, 0);
        try
        {
            // a seed that makes a kill-x-enemies level
            string error = "";
            var victory = LevelDatabase.VICTORY_CONDITION.NOT_SET;
            int seed = -1;
            while (victory != LevelDatabase.VICTORY_CONDITION.KILL_X_ENEMIES)
            {
                Random.InitState(++seed);
                Load(grid.GetComponent<LevelDatabase>(), 981, ref error, ref victory);
            }
            Random.InitState(seed);
            grid.instantiate_level(981);
            // 0 wins: a full 5x5 grid and two arriving archers, but only two kills to win
            Assert.Equal(5, grid.get_level_size());
            for (int x = 0; x < 5; x++) Assert.True(grid.get_grid(x, 4));
            LevelGridManager.add_enemy_killed();
            EngineHost.Frame();
            Assert.Equal(0, wins);
            LevelGridManager.add_enemy_killed();
            EngineHost.Frame();
            Assert.Equal(1, wins);
        }
        finally
        {
            CloudVariables.set_value(CloudVariables.UNDERWORLD_WINS, saved);
            Clean();
        }
    }
}
