/*
 * Checks CloudVariables' save rules by calling it directly: copy limits in add_to_pool, trimming
 * of an over-limit loaded save, the count of passed levels, and a save that survives a reboot.
 * Fresh resets the engine and erases the data before a test. Dispose erases the data again after
 * each test.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// Job 2 (the save comes back in a new run) and the save data's rules: copy limits, illegal saves,
// levels passed.
public class SaveDataTests : System.IDisposable
{
    // Save array layout: 9 values, stars of 50 stages x 20 levels, deck 0 (20 slots), then the pool.
    const int DeckStart = 9 + 50 * 20;
    /// <summary>
    /// With 9 + 1000 values before deck 0, the deck starts at 1009 and the pool at 1029.
    /// </summary>
    const int PoolStart = DeckStart + 20;
    // Card 30 is common (rarity 1), card 90 legendary (rarity 4), card 26 is in the starter deck.
    const int Common = 30, Legendary = 90, StarterCard = 26;

    static void Fresh()
    {
        EngineHost.Reset();
        CloudVariables.erase_all_data("test");
    }

    public void Dispose()
    {
        CloudVariables.erase_all_data("test end");
    }

    [Fact]
    public void AddToPoolKeepsCopyLimitsPaysGoldForTheRestAndLeavesRoomForThreeHundred()
    {
        Fresh();
        bool[] added = new bool[0];
        // The fourth common and the second legendary are flagged false, so the common allows three
        // copies and the legendary one, and the false result means not every card went in.
        bool all = CloudVariables.add_to_pool(new[] { Common, Common, Common, Common, Legendary, Legendary }, ref added);
        Assert.False(all);
        Assert.Equal(new[] { true, true, true, false, true, false }, added);
        Assert.Equal(4, CloudVariables.get_pool_card_amount());
        Assert.Equal(5 + 100, CloudVariables.get_value(CloudVariables.GOLD));
        Assert.True(CloudVariables.add_to_pool(new[] { StarterCard }, ref added));
        // With five cards in the pool, room for 295 more passes and 296 fails, so the pool caps at
        // 300.
        Assert.True(CloudVariables.check_pool_size_availability(300 - 5));
        Assert.False(CloudVariables.check_pool_size_availability(300 - 4));
    }

    [Fact]
    public void IllegalSaveLosesExtraCopiesAndResetsTheDeckHoldingThem()
    {
        Fresh();
        int[] save = CloudVariables.get_importantvalues_array("test");
        // The hand-built save holds two legendaries and four starter cards, with deck 0 holding
        // the starter card followed by two 5s.
        save[CloudVariables.CARDS_IN_POOL] = 6;
        int[] pool = { Legendary, Legendary, StarterCard, StarterCard, StarterCard, StarterCard };
        pool.CopyTo(save, PoolStart);
        save[DeckStart] = StarterCard;
        save[DeckStart + 1] = 5;
        save[DeckStart + 2] = 5;

        CloudVariables.set_importantvalues_array(save, "test");

        Assert.True(CloudVariables.ILLEGAL_POOL);
        Assert.True(CloudVariables.ILLEGAL_DECK);
        // Loading keeps the first copies in order, leaving one legendary and three starter cards,
        // and resets the deck because it held the over-limit card.
        Assert.Equal(4, CloudVariables.get_pool_card_amount());
        Assert.Equal(Legendary, CloudVariables.get_pool(0));
        Assert.Equal(StarterCard, CloudVariables.get_pool(3));
        Assert.Equal(22, CloudVariables.get_deck(0, 2)); // back to the starter deck

        // Extra copies of a card the deck does not hold leave the deck as it is.
        CloudVariables.erase_all_data("test");
        // Deck 0 now holds no starter card, so only the pool is flagged and the deck's first slot
        // keeps its 5.
        save[DeckStart + 2] = 5;
        save[DeckStart] = 5;
        CloudVariables.set_importantvalues_array(save, "test");
        Assert.True(CloudVariables.ILLEGAL_POOL);
        Assert.False(CloudVariables.ILLEGAL_DECK);
        Assert.Equal(5, CloudVariables.get_deck(0, 0));
    }

    [Fact]
    public void LevelsPassedCountsFromLevelOneUntilAGap()
    {
        Fresh();
        // Stars on levels 1, 2 and 4 count as two passed because level 3 is missing, and stage 0
        // with no stars counts none.
        CloudVariables.set_level_stars(1, 1, 3);
        CloudVariables.set_level_stars(1, 2, 1);
        CloudVariables.set_level_stars(1, 4, 2);
        Assert.Equal(2, CloudVariables.get_levels_passed(1));
        Assert.Equal(0, CloudVariables.get_levels_passed(0));
    }

    [Fact]
    public void Job2_SaveComesBackInTheNextRunAndAMalformedSaveKeepsTheValues()
    {
        string file = Path.Combine(Path.GetTempPath(), "savedata-" + System.Guid.NewGuid() + ".json");
        try
        {
            Start.Boot(true, false, file);
            Assert.Equal(1, CloudVariables.IS_DATA_INITIALIZED);
            CloudVariables.set_value(CloudVariables.GOLD, 250);
            CloudVariables.set_level_stars(0, 1, 3);
            bool[] added = new bool[0];
            CloudVariables.add_to_pool(new[] { Common }, ref added);
            Start.Command("send GameManager SaveData");
            Start.Command("quit");

            Start.Boot(true, false, file);
            Assert.Equal(250, CloudVariables.get_value(CloudVariables.GOLD));
            Assert.Equal(1, CloudVariables.get_levels_passed(0));
            Assert.Equal(Common, CloudVariables.get_pool(0));
            Assert.Equal(StarterCard, CloudVariables.get_deck(0, 0));

            // A truncated JSON string makes LoadData report a format error and leaves the
            // in-memory gold and pool untouched.
            PlayerPrefs.SetString("SaveData", "{\"SaveData\":[1,2");
            CloudVariables.set_value(CloudVariables.GOLD, 77);
            Assert.Contains("not in correct format", Start.Command("send GameManager LoadData"));
            Assert.Equal(77, CloudVariables.get_value(CloudVariables.GOLD));
            Assert.Equal(1, CloudVariables.get_pool_card_amount());

            // signed in, the cloud copy comes back in a run with no local save
            Start.Boot(true, true, null);
            CloudVariables.set_value(CloudVariables.GOLD, 120);
            Start.Command("send GameManager SaveData");
            Start.Boot(true, true, null);
            Assert.Equal(120, CloudVariables.get_value(CloudVariables.GOLD));
        }
        finally
        {
            PlayGamesPlatform.HostReset();
            File.Delete(file);
        }
    }
}
