/*
 * Plays main-menu jobs end to end through Start's text commands, checking both the log each
 * command returns and the live game state. Save tests use a temporary prefs file. BootWithSave
 * boots the splash screen with it and runs frames until the local data is loaded. Between boots
 * the test quits and uses Saved to read or overwrite one value of the saved array, so the next
 * boot starts from that value. Every test resets the engine host at its end, inside a finally
 * block where a temp file must also be deleted, because the game keeps static state across tests.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static StartJobsTests;

// Jobs 3, 4, 5, 6, 10 and 19, played from the main menu through the start.
public class MainSceneJobsTests
{
    /// <summary>
    /// Joins the logs of every run, so callers can search the output of all repeats at once.
    /// </summary>
    static string Repeat(string command, int times)
    {
        string all = "";
        for (int i = 0; i < times; i++) all += Start.Command(command);
        return all;
    }

    // Boots at the splash screen, which loads the save, and runs until it is loaded.
    static string BootWithSave(string prefs)
    {
        string log = Until("frames 1", "Loaded local data", Start.Boot(true, false, prefs));
        // Two more frames after loading, so the splash screen's follow-up work shows in the
        // returned log.
        return log + Start.Command("frames 2");
    }

    // The saved values array inside the prefs file, read or changed at one index.
    static int Saved(string prefs, int index, int? value = null)
    {
        // The file's SaveData field is itself a JSON string holding an object with a SaveData
        // array. It is parsed twice here, and on writing the inner object is serialized back into
        // that string.
        JsonObject file = JsonNode.Parse(File.ReadAllText(prefs)).AsObject();
        JsonObject save = JsonNode.Parse((string)file["SaveData"]).AsObject();
        // Returns the value from before any change. For example, Saved(prefs, LOGIN_BONUS_USABLE,
        // 0) writes 0 and gives back the previous flag, while calling it without a value only
        // reads.
        int old = (int)save["SaveData"][index];
        if (value != null)
        {
            save["SaveData"][index] = value.Value;
            file["SaveData"] = save.ToJsonString();
            File.WriteAllText(prefs, file.ToJsonString());
        }
        return old;
    }

    internal static string TempPrefs()
    {
        // GetTempFileName creates an empty file. Deleting it keeps a unique path with no file
        // behind it until the game writes one.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        return prefs;
    }

    [Fact]
    public void Job3_NewDayMakesFreePackClaimableAndShowsBonusMark()
    {
        string prefs = TempPrefs();
        try
        {
            BootWithSave(prefs);
            Start.Command("quit");
            int today = DateTime.Now.DayOfYear;
            // The last bonus day is today and the bonus is not usable, so this boot must not reset
            // it, and the shop's bonus mark stays inactive.
            Saved(prefs, CloudVariables.DAYNUMBER_OF_LAST_LOGIN_BONUS, today);
            Saved(prefs, CloudVariables.LOGIN_BONUS_USABLE, 0);

            Assert.DoesNotContain("resetting login bonus", BootWithSave(prefs));
            Start.Command("scene MainScene");
            Assert.Contains("BonusMark (inactive)", Start.Command("show Shop"));

            // Yesterday's day number makes the next boot reset the login bonus. After quitting,
            // the file holds usable = 1 and today's day again.
            Saved(prefs, CloudVariables.DAYNUMBER_OF_LAST_LOGIN_BONUS, today - 1);
            Assert.Contains("TimeKeeper: Time limit reached, resetting login bonus!", BootWithSave(prefs));
            Start.Command("scene MainScene");
            Assert.Contains("  BonusMark pos=", Start.Command("show Shop"));
            Start.Command("quit");
            Assert.Equal(1, Saved(prefs, CloudVariables.LOGIN_BONUS_USABLE));
            Assert.Equal(today, Saved(prefs, CloudVariables.DAYNUMBER_OF_LAST_LOGIN_BONUS));
        }
        finally
        {
            EngineHost.Reset();
            File.Delete(prefs);
        }
    }

    [Fact]
    public void Job4_MenuUnlocksAt20CardsSlidesMapPanelAndOpensSettings()
    {
        Start.Boot(false, false, null, "MainScene");
        Assert.Contains("text=\"0\"", Start.Command("show Gold"));
        Assert.Contains("  DeckLock pos=", Start.Command("show DeckManager"));
        // With fewer than 20 cards in the pool, the deck manager refuses to open.
        Assert.Contains("less than 20 in pool", Start.Command("click DeckManager"));

        Start.Command("click UnderworldButton");
        Start.Command("wait 1.2");
        // The main panel has slid one screen width to the right: with the stub's 1080 px width,
        // its x goes from 540 to 1620 and its anchor to 1080, while the map panel takes the
        // centre.
        Assert.Contains("MainPanel pos=(1620,960,0) anchored=(1080,0)", Start.Command("show MainPanel"));
        string map = Start.Command("show MapPanel");
        Assert.Contains("MapPanel pos=(540,960,0) anchored=(0,0)", map);
        Assert.Contains("Stage 49(Clone)", map);
        // Escape slides both panels back, and the back button turns non-interactable on the main
        // menu.
        Start.Command("key Escape");
        Start.Command("wait 1.2");
        Assert.Contains("MainPanel pos=(540,960,0) anchored=(0,0)", Start.Command("show MainPanel"));
        Assert.Contains("anchored=(1080,0)", Start.Command("show MapPanel"));
        Assert.Contains("not-interactable", Start.Command("show BackButton"));

        Assert.Contains("Showing settings", Start.Command("click Settings"));
        Assert.Contains("SettingsPanel(Clone)", Start.Command("show InfoPanelHolder"));
        Start.Command("click PanelCloseButton");
        Assert.DoesNotContain("SettingsPanel(Clone)", Start.Command("show InfoPanelHolder"));

        // a save whose deck held a card over its copy limit: the notice tells of the reset deck
        int[] save = CloudVariables.get_importantvalues_array("test");
        save[CloudVariables.CARDS_IN_POOL] = 4;
        // Writes four entries of 26 from index 9 + 50 × 20 + 20 = 1029, with 4 cards set in the
        // pool.
        new[] { 26, 26, 26, 26 }.CopyTo(save, 9 + 50 * 20 + 20);
        CloudVariables.set_importantvalues_array(save, "test");
        Start.Command("scene MainScene");
        Assert.Contains("Your deck contained these cards", Start.Command("show NoticeText"));
        // After the notice, the flag is cleared again.
        Assert.False(CloudVariables.ILLEGAL_DECK);

        Start.Command("key C");
        // After the C test key, reloading the menu must show both locks gone and let the deck
        // manager load.
        Start.Command("scene MainScene");
        Assert.Contains("DeckLock (inactive)", Start.Command("show DeckManager"));
        Assert.Contains("ShopLock (inactive)", Start.Command("show Shop"));
        Assert.Contains("MAINSCENEMANAGER: Load deck manager", Start.Command("click DeckManager"));
        EngineHost.Reset();
    }

    [Fact]
    public void Job5_SoundTogglesMuteAndPersistFromMenuToBattle()
    {
        string prefs = TempPrefs();
        try
        {
            Start.Boot(true, false, prefs, "MainScene");
            Start.Command("click Settings");
            // Turns background music off; the quit below ends this run so the next boot reads the
            // setting from the same prefs file.
            Start.Command("click BGToggle");
            Assert.Matches(@"BGToggle pos=\S+ anchored=\S+ off", Start.Command("show SettingsPanel(Clone)"));
            Start.Command("quit");

            // the next run, in battle (the splash screen's test keys open tutorial level 2)
            Start.Boot(true, false, prefs);
            Start.Command("key A");
            Start.Command("key 2");
            Start.Command("wait 4");
            PlaySound sound = GameObject.Find("GameManager").GetComponent<PlaySound>();
            // The music setting carried over: the music player is muted while still queuing the
            // battle loop, and the story's text sound plays because effects are still on.
            Assert.True(sound.audioPlayer2.mute);
            Assert.Same(sound.bgmusic[2], sound.audioPlayer2.clip);   // the battle intro's loop is queued
            Assert.False(GameObject.Find("SayDialog").GetComponent<AudioSource>().mute);
            Start.Command("click OptionsButton");
            Assert.Contains(" off", Start.Command("show BGToggle"));
            Assert.Contains(" on", Start.Command("show FXToggle"));
            Start.Command("click FXToggle");
            // Both toggles are stored in PlayerPrefs as 0, the off value.
            Assert.Equal(0, PlayerPrefs.GetInt("FXOn", 1));
            Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
            Start.Command("click PanelCloseButton");
            Start.Command("click OptionsButton");
            Assert.Contains(" off", Start.Command("show FXToggle"));
            // the story's text sound follows the effects setting in the next battle
            Start.Command("scene BattleScene");
            Assert.True(GameObject.Find("SayDialog").GetComponent<AudioSource>().mute);
        }
        finally
        {
            EngineHost.Reset();
            File.Delete(prefs);
        }
    }

    [Fact]
    public void Job6_MapUnlocksFromSaveMarkerWalksAndLevelOpensBattle()
    {
        Start.Boot(false, false, null, "MainScene");
        // Stage 1 starts grey and cannot be clicked.
        Assert.Contains("Stage1Image pos=(540,1110,0) anchored=(0,0) sprite=Stage1Image color=(0.4,0.4,0.4,1)", Start.Command("show Stage1"));
        Assert.Contains("Stage1 is not interactable", Start.Command("click Stage1"));
        // After three presses of the Z test key and a menu reload, the tutorial map shows level 2
        // beaten and level 4 next, with level 5 still locked.
        Repeat("key Z", 3);
        Start.Command("scene MainScene");
        Start.Command("click Tutorial");
        Start.Command("wait 1.2");
        Assert.Contains("Beaten pos=(740,104.44,0) anchored=(0,0) sprite=Beaten color=(1,1,1,1)\n", Start.Command("show Level2"));
        Assert.Contains("Next pos=(740,593.33,0) anchored=(0,0) sprite=Next color=(1,1,1,1)\n", Start.Command("show Level4"));
        Assert.Contains("Level5 is not interactable", Start.Command("click Level5"));
        Repeat("key RightArrow", 20);
        Start.Command("frames 30");
        // After twenty right-arrow presses and 30 frames, the character stands at Level2's Beaten
        // mark position.
        Assert.Contains("Character pos=(740,104.44,0)", Start.Command("show Character"));

        // Seven more presses bring stage 1 to full colour so it can be clicked.
        Repeat("key Z", 7);
        Start.Command("scene MainScene");
        Assert.Contains("sprite=Stage1Image color=(1,1,1,1)", Start.Command("show Stage1"));
        Start.Command("click Stage1");
        Start.Command("wait 1.2");
        Start.Command("click Level1");
        // The run goes frame by frame until the battle scene starts loading. The boot is online,
        // so the log must also show the connection check passing and the stage set to 1.
        string log = Until("frames 1", "Loading scene with index: BattleScene");
        Assert.Contains("Internet connection is OK", log);
        Assert.Contains("PlayerInfo: stage is now=1", log);
        EngineHost.Reset();
    }

    [Fact]
    public void OfflineLevelTapStaysOnMap()
    {
        Start.Boot(true, false, null, "MainScene");
        Start.Command("click Tutorial");
        Start.Command("wait 1.2");
        Start.Command("click Level1");
        // With the offline boot, tapping a level only logs the missing connection, and the menu
        // scene stays active two frames later.
        Assert.Contains("MainSceneManager: No internet connection!", Until("frames 1", "No internet connection!\n"));
        Start.Command("frames 2");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        EngineHost.Reset();
    }

    [Fact]
    public void Job10_EndlessRunFromMainMenuCountsWinsAndEndsOnLoss()
    {
        Start.Boot(false, false, null, "MainScene");
        Assert.Contains("generating endless level. level number=0", Until("frames 10", "generating endless level", Start.Command("key E")));
        // Sends the win straight to the battle manager, so no turn has to be played for the
        // victory panel.
        Start.Command("send BattleManager playerWin");
        Start.Command("wait 6");
        Start.Command("click VictoryPanelButton");
        Assert.Contains("generating endless level. level number=1", Until("frames 10", "generating endless level"));
        // the victory stopped the clock; the next level's turn runs
        Start.Command("wait 4");
        Start.Command("tap 3d_cardfan_0");
        Assert.Contains("throw_slotted_cards_to_discardpile", Start.Command("click GoButton") + Start.Command("wait 8"));
        // The turn must not stay stuck moving cards to the discard pile.
        Assert.DoesNotContain("STATE_MOVING_TO_DISCARDPILE", Start.Command("show battlestatetext_temp"));
        Start.Command("send BattleManager playerLose");
        Start.Command("click LosePanelButton");
        Start.Command("wait 4");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        // The loss ends the run with no underworld wins counted, even though one level was won.
        Assert.Equal(0, CloudVariables.get_value(CloudVariables.UNDERWORLD_WINS));
        EngineHost.Reset();
    }

    [Fact]
    public void Job19_TestButtonShowsPlayerAndSaveValues()
    {
        Start.Boot(false, false, null, "MainScene");
        Start.Command("key C");
        Start.Command("wait 2.1");
        Assert.Contains("PAINETTIIIN TESTINAPPIA", Start.Command("click _TEST_BUTTON"));
        string values = Start.Command("show ValuePanel(Clone)");
        // No level or stage is current on the menu, so both read -1; the pool holds 20 cards and
        // no gold.
        Assert.Contains("cur.lev=-1 cur.stg=-1", values);
        Assert.Contains("poolcard=20 gold=0", values);
        EngineHost.Reset();
    }
}
