using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 7, 8, 9 and 16, played in the BattleScene as a player types them. The splash
// screen's test keys open a level: a stage key (A = tutorial, B = stage one) then the level's number.
// Tutorial levels 1-4 deal a fixed deck (FirmStep and FirmStrike), so the hand is known.
public class BattleJobsTests
{
    // Boots at the splash screen and types these keys, then waits for the battle.
    internal static string Battle(params string[] keys)
    {
        string log = Start.Boot(true, false, null);
        foreach (string k in keys) log += Start.Command("key " + k);
        return log + Start.Command("wait 4");
    }

    // Taps the cards at these hand places into the slots, then Go, and waits for the next turn.
    static string Turn(params int[] places)
    {
        string s = "";
        foreach (int p in places) s += Start.Command("tap 3d_cardfan_" + p);
        return s + Start.Command("click GoButton") + Start.Command("wait 8");
    }

    [Fact]
    public void Job7_ATurnStrikesTheEnemyAndTheEnemiesStrikeBack()
    {
        EngineHost.Reset();
        Assert.Contains("level 2 'Tutorial 2' size=5", Battle("A", "2"));
        Assert.Contains("text=\"10\"", Start.Command("show LowerManaNumber"));
        Start.Command("tap 3d_cardfan_4");                       // FirmStrike, 1 mana, into slot 1
        Start.Command("wait 0.5");
        Assert.Contains("text=\"9\"", Start.Command("show LowerManaNumber"));
        string turn = Start.Command("click GoButton") + Start.Command("wait 8");
        Assert.Contains("throw_slotted_cards_to_discardpile", turn);
        Assert.Contains("gridobject: TAKES DAMAGE!", turn);
        Assert.Contains("STATE_CHOOSING_CARDS", Start.Command("show battlestatetext_temp"));
        Assert.Contains("text=\"10\"", Start.Command("show LowerManaNumber"));
        // the archers' counters run down; on the third turn they shoot
        string later = Turn() + Turn();
        Assert.Contains("PELAAJALTA MENI 5 HEALTHIA!!", later);
        Assert.Contains("text=\"90\"", Start.Command("show HealthText"));
        EngineHost.Reset();
    }

    [Fact]
    public void Job8_SkipTurnGivesAnExtraCardAndOptionsRetryAndQuit()
    {
        EngineHost.Reset();
        Battle("A", "2");
        Turn(0, 1, 2);                                            // hand: places 2, 6, 7 free
        Start.Command("click SkipButton");
        Assert.Contains("YesButton", Start.Command("show SkipTurnPanel(Clone)"));
        string skip = Start.Command("click YesButton") + Start.Command("wait 6");
        Assert.DoesNotContain("throw_slotted_cards_to_discardpile", skip);
        Assert.Contains("no object named SkipTurnPanel(Clone)", Start.Command("show SkipTurnPanel(Clone)"));
        Start.Command("tap 3d_cardfan_7");                       // the extra card fills the last place
        Start.Command("wait 0.5");
        Assert.Contains("text=\"9\"", Start.Command("show LowerManaNumber"));

        Start.Command("click OptionsButton");
        Start.Command("click RetryButton");
        Assert.Contains("text=\"Retry battle?\"", Start.Command("show ConfirmationText"));
        Start.Command("click NoButton");
        Assert.Contains("ExitButton pos", Start.Command("show ExitButton"));
        Start.Command("click RetryButton");
        Start.Command("click YesButton");
        Start.Command("wait 4");
        Assert.Equal("BattleScene", SceneManager.GetActiveScene().name);
        Assert.Contains("text=\"10\"", Start.Command("show LowerManaNumber"));

        Start.Command("click OptionsButton");
        Start.Command("click ExitButton");
        Assert.Contains("text=\"Quit from battle?\"", Start.Command("show ConfirmationText"));
        Start.Command("click YesButton");
        Start.Command("wait 4");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        EngineHost.Reset();
    }

    [Fact]
    public void Job9_VictorySavesTheStarAndDefeatShowsTheLosePanel()
    {
        EngineHost.Reset();
        Battle("A", "2");
        Turn(4, 5);
        Turn(5);
        string win = Turn(6) + Start.Command("wait 3");
        Assert.Contains("victory KILL_X_ENEMIES killed=3", win);
        Assert.Contains("VictoryPanel pos", Start.Command("show VictoryPanel"));
        Assert.Equal(1, CloudVariables.get_level_stars(0, 2));
        Assert.Contains("GoldPile (inactive)", Start.Command("show GoldPile"));   // no gold in the tutorial
        Start.Command("click VictoryPanelButton");
        Start.Command("wait 4");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);

        // defeat: six archers shoot while every turn is skipped
        Battle("B", "1");
        for (int i = 0; i < 40 && Start.Command("show LosePanel").Contains("(inactive)"); i++)
        {
            Start.Command("click SkipButton");
            Start.Command("click YesButton");
            Start.Command("wait 3");
        }
        Assert.Contains("text=\"0\"", Start.Command("show HealthText"));
        Assert.Contains("LosePanel pos", Start.Command("show LosePanel"));
        Assert.Equal(0, CloudVariables.get_level_stars(1, 1));
        Start.Command("click LosePanelButton");
        Start.Command("wait 4");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        EngineHost.Reset();
    }

    [Fact]
    public void Job16_TutorialPageUnrollsAndChangesPagesAndBlockersCoverTheHand()
    {
        EngineHost.Reset();
        Battle("A", "1");
        Start.Command("tap 3d_cardfan_1");                       // under a blocker
        Start.Command("wait 0.5");
        Assert.Contains("text=\"10\"", Start.Command("show LowerManaNumber"));
        Start.Command("tap 3d_cardfan_0");                       // the one card left free
        Start.Command("wait 0.5");
        Assert.Contains("text=\"9\"", Start.Command("show LowerManaNumber"));
        Assert.Contains("SkipButton is not interactable", Start.Command("click SkipButton"));

        string rolled = Start.Command("show tutorialpage");
        Start.Command("click TutorialButton");
        Start.Command("wait 1");
        string open = Start.Command("show tutorialpage");
        Assert.Contains("texture=tutorial_page1", open);
        Assert.Contains("tutorialpage pos=(0,", open);
        Assert.DoesNotContain("tutorialpage pos=(0,", rolled);
        Start.Command("tap tutorialnappi2");
        Assert.Contains("texture=tutorial_page2", Start.Command("show tutorialpage"));
        Start.Command("send Tutorial pauseScroll");              // the unroll animation's event
        Start.Command("click TutorialButton");
        Start.Command("wait 1");
        Assert.DoesNotContain("tutorialpage pos=(0,", Start.Command("show tutorialpage"));
        EngineHost.Reset();
    }
}
