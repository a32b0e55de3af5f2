/*
 * Boots the game straight into the arena, reward and level testing scenes and drives them with
 * typed commands. The tests assert on printed object trees, on the active scene and on
 * CloudVariables. The star scoring check calls ScoringScript directly instead. The reward test
 * cleans up in a finally block, so its temporary prefs file is deleted even when an assertion
 * fails.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 14, 15, 17 and 21, played through the start as a player types them (21 is a plain call).
public class OtherScenesJobsTests
{
    [Fact]
    public void Job14_ArenaStartsARunOrWithADeckBattlesOnShowingWinsAndLosses()
    {
        // With no deck set, the main button reads Start Arena and the first loss marker stays
        // inactive.
        Start.Boot(true, false, null, "ArenaScene");
        string lobby = Start.Command("show Canvas");
        Assert.Contains("text=\"Start Arena\"", lobby);
        Assert.Contains("Loss1 (inactive)", lobby);
        Start.Command("click MainButton");
        Start.Command("wait 3");
        Assert.Equal("ClassSelectionScene", SceneManager.GetActiveScene().name);

        // Three wins and one loss switch the button to Battle and show 3/5, with the first loss
        // marker lit and the second still inactive.
        Start.Command("send GameManager setDeck 0");
        Start.Command("send GameManager setTotalWins 3");
        Start.Command("send GameManager setTotalLoses 1");
        Start.Command("scene ArenaScene");
        lobby = Start.Command("show Canvas");
        Assert.Contains("text=\"3/5\"", lobby);
        Assert.Contains("text=\"Battle\"", lobby);
        Assert.DoesNotContain("Loss1 (inactive)", lobby);
        Assert.Contains("Loss2 (inactive)", lobby);
        Start.Command("click MainButton");
        Start.Command("wait 3");
        Assert.Equal("BattleScene", SceneManager.GetActiveScene().name);
        EngineHost.Reset();
    }

    [Fact]
    public void Job15_ChestOpensToThreeCardsAndTheChosenOneGoesToThePool()
    {
        string prefs = MainSceneJobsTests.TempPrefs();
        try
        {
            Start.Boot(true, false, prefs, "RewardScene");
            Start.Command("frames 30");
            Start.Command("click Chest");
            Start.Command("frames 30");
            string shown = Start.Command("show Canvas");
            Assert.Contains("text=\"Choose one!\"", shown);
            // Splitting yields one more piece than there are clone names, so exactly three cards
            // must be shown.
            Assert.Equal(3, shown.Split("card(Clone)").Length - 1);
            Assert.DoesNotContain("Slot2 (inactive)", shown);
            int before = CloudVariables.get_pool_card_amount();
            int chosen = GameObject.Find("Slot2").transform.GetChild(0).GetComponent<CardInterface>().get_card_type();
            Start.Command("click Slot2");
            Assert.Equal(before + 1, CloudVariables.get_pool_card_amount());
            // The chosen card is appended, so it sits at the index equal to the old pool count.
            Assert.Equal(chosen, CloudVariables.get_pool(before));
            Start.Command("wait 3");
            Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
            // PlayerInfo's pool is refreshed before it is read, and the second boot on the same
            // prefs file checks that the card survived the quit.
            GameObject.Find("GameManager").GetComponent<PlayerInfo>().setPool();
            Assert.Equal(chosen, GameObject.Find("GameManager").GetComponent<PlayerInfo>().getPool(before));
            Start.Command("quit");

            Start.Boot(true, false, prefs);
            Assert.Equal(before + 1, CloudVariables.get_pool_card_amount());
            Assert.Equal(chosen, CloudVariables.get_pool(before));
        }
        finally
        {
            EngineHost.Reset();
            File.Delete(prefs);
        }
    }

    [Fact]
    public void Job17_LevelBrowserShowsATilePerLevelRedWithErrorsOpensBattleAndPrintsStatistics()
    {
        Start.Boot(true, false, null, "LevelTestingScene");
        string first = Start.Command("show leveltile(Clone)");
        Assert.Contains("color=(1,0,0,1)", first);
        Assert.Contains("text=\"no level 0\"", first);
        // A tile counts as red when its parent sprite has zero green, which only level 0 and
        // levels 11 to 20 may show.
        for (int id = 0; id <= 60; id++)
        {
            bool red = GameObject.Find(id.ToString()).transform.parent.GetComponent<SpriteRenderer>().color.g == 0f;
            Assert.Equal(id == 0 || (id > 10 && id < 21), red);
        }
        Assert.Contains("CARD STATISTICS: total number of cards=", Start.Command("key F2"));
        Assert.Contains("AVATAAN KENTTÄ=42", Start.Command("tap 42"));
        Assert.Contains("level 42 'Stage 2 - 2'", Start.Command("wait 3"));
        Assert.Equal("BattleScene", SceneManager.GetActiveScene().name);
        EngineHost.Reset();
    }

    [Fact]
    public void Job21_StarsFromHealthKillsAndTurns()
    {
        EngineHost.Reset();
        // The expected stars fall from three to one as the first two arguments drop and the last
        // one rises, with the third held at 5.
        Assert.Equal(3, ScoringScript.calculateStars(100, 5, 5, 1));
        Assert.Equal(2, ScoringScript.calculateStars(50, 3, 5, 4));
        Assert.Equal(1, ScoringScript.calculateStars(10, 0, 5, 10));
    }
}
