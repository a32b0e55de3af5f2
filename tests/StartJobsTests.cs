/*
 * Boots the game through Start with different arguments and plays the splash, connection panel,
 * card test and victory animation scenes with typed commands. Every test resets the engine host
 * before it boots. Until is the shared polling helper for output that arrives from other threads,
 * and MenuPartsTests uses it as well.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 1, 13, 18 and 20, played through the start as a player types them.
public class StartJobsTests
{
    // Runs the command until the printed text holds 'expect' (web requests answer on other threads).
    internal static string Until(string command, string expect, string all = "", int tries = 300)
    {
        // Text already in all can end the loop before any command runs, and after tries commands
        // whatever was gathered is returned for the caller to assert on.
        for (int i = 0; i < tries && !all.Contains(expect); i++)
        {
            all += Start.Command(command);
            // Each 5 ms sleep gives other threads time to answer, so 300 tries wait at least 1.5
            // s.
            if (!all.Contains(expect)) System.Threading.Thread.Sleep(5);
        }
        return all;
    }

    [Fact]
    public void Job1_SplashSignsInOfflineLoadsSaveAndTapOpensMainMenu()
    {
        EngineHost.Reset();
        // GetTempFileName creates the file, so deleting it at once lets the game boot with no
        // prefs file at all.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        try
        {
            // The log must show a failed login, and frames run until the local data has loaded.
            Assert.Contains("Login failed", Until("frames 1", "Loaded local data", Start.Boot(false, false, prefs)));
            Start.Command("frames 1");
            Assert.Contains("text=\"LOADING DONE!\"", Start.Command("show InfoTextMain"));
            Assert.DoesNotContain("not-interactable", Start.Command("show ClickAnywhere"));
            Assert.Contains("Start", Start.Command("click ClickAnywhere"));
            Start.Command("frames 2");
            Assert.Equal("LoadScreenScene", SceneManager.GetActiveScene().name);
            Assert.Contains("text=\"" + LoadingScreen.loadingTip + "\"", Start.Command("show TipText"));
            Start.Command("wait 3");
            Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
            Start.Command("quit");
            // Quitting writes the prefs file, which must then contain the SaveData key.
            Assert.Contains("SaveData", File.ReadAllText(prefs));
        }
        finally
        {
            EngineHost.Reset();
            File.Delete(prefs);
        }
    }

    [Fact]
    public void Job13_OfflineShowsConnectionPanelAndRetryChecksAgain()
    {
        EngineHost.Reset();
        // Frames run until the no-connection message appears, and the panel must then be active;
        // Retry must show the same message again.
        Assert.Contains("No internet connection available!", Until("frames 1", "No internet connection available!", Start.Boot(true, false, null, "MainScene")));
        Start.Command("frames 1");
        Assert.DoesNotContain("ConnectionPanel (inactive)", Start.Command("show ConnectionPanel"));
        Assert.Contains("No internet connection available!", Until("frames 1", "No internet connection available!", Start.Command("click RetryConnection")));
        Assert.DoesNotContain("ConnectionPanel (inactive)", Start.Command("show ConnectionPanel"));
        EngineHost.Reset();
    }

    [Fact]
    public void Job18_KeysMakeCardsAndMoveThemBetweenStacks()
    {
        EngineHost.Reset();
        Start.Boot(true, false, null, "CardTestScene");
        // After two Space presses and F, P lists one card in each of the first two stacks and none
        // in the third, and K counts two cards.
        Assert.Contains("TEHTIIN KORTTI 1 ", Start.Command("key Space"));
        Start.Command("key Space");
        Start.Command("key F");
        string stacks = Start.Command("key P");
        Assert.Contains("--> pakka1[N=1]", stacks);
        Assert.Contains("--> pakka2[N=1]", stacks);
        Assert.Contains("--> pakka3[N=0]", stacks);
        Assert.Contains("KORTTIEN MÄÄRÄ=2", Start.Command("key K"));
        // made at its back, then an instant move to the front: it turns face up
        CardInterface[] before = Object.FindObjectsOfType<CardInterface>();
        // The new card is the one CardInterface that did not exist before the key press.
        Start.Command("key LeftArrow A");
        CardInterface made = Object.FindObjectsOfType<CardInterface>().Single(c => !before.Contains(c));
        Assert.NotNull(made.transform.Find("graphics_parent").Find("cardbackground").GetComponent<SpriteRenderer>().sprite);
        // drawn again as another card, then turned to its back: its grid turns with it
        made.visualize(made.get_card_type() + 1, false);
        made.move("stack1", CardVisualizer.BACK_INSTANT, 0, 0);
        Assert.All(made.transform.Find("graphics_parent").Find("grid_parent").GetComponentsInChildren<SpriteRenderer>(), r => Assert.Null(r.sprite));
        // a card's layer and discount set before its first frame
        CardInterface fresh = Object.Instantiate(GameObject.Find("test_poista").GetComponent<test_poista>().card).GetComponent<CardInterface>();
        fresh.set_synergy_discount(1);
        fresh.set_layer(2);
        Assert.Equal(2, fresh.get_layer());
        EngineHost.Reset();
    }

    [Fact]
    public void Job20_SpaceReplaysVictoryAnimationAndAResets()
    {
        EngineHost.Reset();
        Start.Boot(true, false, null, "VictoryAnimTest");
        // After 1.5 s the player and the mask rest at their end positions, and A puts them back at
        // their start.
        Start.Command("key Space");
        Start.Command("wait 1.5");
        Assert.Contains("anchored=(0,-200)", Start.Command("show Player"));
        Assert.Contains("anchored=(600,195)", Start.Command("show Mask"));
        Start.Command("key A");
        Assert.Contains("anchored=(0,0)", Start.Command("show Player"));
        Assert.Contains("anchored=(0,195)", Start.Command("show Mask"));
        EngineHost.Reset();
    }
}
