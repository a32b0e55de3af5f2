/*
 * Plays the deck manager and the shop in the booted game, seeding CloudVariables before each scene
 * loads. The tests then check both the objects on screen and the stored values. The deck test runs
 * on a temporary prefs file and reboots on it to confirm the saved deck. The shop test starts with
 * every card added three times, so the pack's cards are refused and paid out as gold.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 11 (deck manager) and 12 (shop), played through the start.
public class ShopDeckJobsTests
{
    /// <summary>
    /// A missing object or a missing Text component throws here, which fails the test.
    /// </summary>
    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void Job11_DeckManagerShowsDeckAndPoolHoldShowsKeywordsConfirmWarnsOrSavesTheDeck()
    {
        string file = MainSceneJobsTests.TempPrefs();
        try
        {
            EngineHost.Reset();
            Start.Boot(false, false, file, "ClassSelectionScene");
            // The saved deck: the starter deck with its three card-1s replaced by card 30; card 1 and 40 in the pool.
            for (int i = 7; i < 10; i++) CloudVariables.set_deck(0, i, 30);
            bool[] added = null;
            CloudVariables.add_to_pool(new[] { 1, 40 }, ref added);
            Start.Command("scene DeckManagerNew");
            Assert.Equal("20/20", Text("DeckCount"));
            Assert.Equal(20, GameObject.Find("MasterDeckPos").transform.childCount);
            Assert.Equal(2, GameObject.Find("PoolPos").transform.childCount);

            Start.Command("hold MasterDeckPos/card(Clone) 0.5");   // neither a tap nor a hold
            // Pressing a pool card for a second opens the info screen with its keyword text, and
            // releasing it over the canvas closes it.
            Start.Command("press PoolPos/card(Clone)");
            Start.Command("wait 1");
            Assert.True(GameObject.Find("InfoScreen") != null);
            Assert.Contains("SCRAMBLE", Text("CardInfoText"));
            Start.Command("release Canvas/card(Clone)");
            Assert.True(GameObject.Find("InfoScreen") == null);

            // A card 2 tapped out, then the other card 2 dragged out: the pool holds a 2 by then.
            Start.Command("tap MasterDeckPos/card(Clone)");
            Assert.Equal("19/20", Text("DeckCount"));
            // Confirming with 19 cards fades the warning text in, close to opaque after ten
            // frames.
            Start.Command("click Button");
            Start.Command("frames 10");
            Assert.True(GameObject.Find("warningtext").GetComponent<TextMesh>().color.a > 0.9f);
            // Dragging the other card 2 down leaves 18 cards with no 2 and the three 5s untouched.
            Start.Command("drag MasterDeckPos/card(Clone) 0 -600");
            int[] deck = GameObject.Find("MasterDeckPos").GetComponentsInChildren<CardInterface>().Select(c => c.get_card_type()).ToArray();
            Assert.Equal(18, deck.Length);
            Assert.DoesNotContain(2, deck);
            Assert.Equal(3, deck.Count(c => c == 5));
            Assert.Equal("18/20", Text("DeckCount"));

            // Two drags up bring the deck back to 20 cards.
            Start.Command("drag PoolPos/card(Clone) 0 400");
            Start.Command("drag PoolPos/card(Clone) 0 400");
            Assert.Equal(20, GameObject.Find("MasterDeckPos").transform.childCount);
            // a drop on the full deck goes back to the pool
            Start.Command("drag PoolPos/card(Clone) 0 400");
            Assert.Equal(2, GameObject.Find("PoolPos").transform.childCount);
            Assert.True(GameObject.Find("Canvas/card(Clone)") == null);
            Start.Command("click Button");
            // After confirming, deck 0 in CloudVariables holds exactly one card 1 and one card 2,
            // and the reboot must read the same twenty slots.
            int[] saved = Enumerable.Range(0, 20).Select(i => CloudVariables.get_deck(0, i)).ToArray();
            Assert.Equal(1, saved.Count(c => c == 1));
            Assert.Equal(1, saved.Count(c => c == 2));
            Start.Command("quit");

            Start.Boot(false, false, file);
            Assert.Equal(saved, Enumerable.Range(0, 20).Select(i => CloudVariables.get_deck(0, i)).ToArray());
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void Job12_ShopCarouselGoesRoundFifthPackIsBetterAndCardsOverTheLimitTurnToGold()
    {
        EngineHost.Reset();
        Start.Boot(false, false, null, "ClassSelectionScene");
        // Every card already at its copy limit; four packs bought in a row.
        bool[] added = null;
        // Every card id from 1 to the database count is added three times, so every copy a pack
        // brings is over its limit.
        for (int c = 1; c <= CardDatabase.getDatabaseCount(); c++) CloudVariables.add_to_pool(new[] { c, c, c }, ref added);
        int pool = CloudVariables.get_pool_card_amount();
        CloudVariables.set_value(CloudVariables.GOLD, 0);
        // The purchase streak is set to four, so this purchase is the fifth in a row and gets the
        // better pack.
        CloudVariables.set_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES, 4);
        Start.Command("scene ShopScene");
        Assert.True(GameObject.Find("OpenChest") != null);
        // the carousel round: a swipe left, then three Forward slides bring the pack offer back, unlocked
        Start.Command("drag Carousel2 -400 0");
        Start.Command("wait 1");
        Assert.Contains("anchored=(-700,0)", Start.Command("show Carousel2"));
        for (int i = 0; i < 3; i++)
        {
            Start.Command("click Forward");
            Start.Command("wait 1");
            if (i == 0) Assert.Contains("color=(1,1,1,1)", Start.Command("show LockedContent"));   // two slides away: locked
        }
        Assert.Contains("anchored=(0,0)", Start.Command("show Carousel2"));
        Assert.Contains("color=(1,1,1,0)", Start.Command("show LockedContent"));
        Assert.True(GameObject.Find("ClaimFree") != null || GameObject.Find("NotFree") != null);
        // The G key is expected to add 100 gold to the zeroed balance.
        Start.Command("key G");
        Assert.Equal("100", Text("Gold"));

        string log = Start.Command("click BuyWithGold") + Start.Command("frames 2");
        Assert.Contains("BOUGHT BETTER PACK WITH GOLD", log);
        Start.Command("wait 7");
        Assert.Equal("Touch to continue", Text("ContinueText"));
        // Gold per refused card is indexed by rarity, so a rarity 3 card adds 25, and the five
        // cards' amounts add up to the expected balance.
        int[] extra = { 0, 5, 10, 25, 100 };
        int[] cards = GameObject.FindGameObjectsWithTag("card_new").Select(c => c.GetComponent<CardInterface>().get_card_type()).ToArray();
        Assert.Equal(5, cards.Length);
        Assert.Contains(cards, c => CardDatabase.get_card_rarity(c) >= 3);
        int gold = cards.Sum(c => extra[CardDatabase.get_card_rarity(c)]);
        string[] piles = Object.FindObjectsOfType<TextMesh>().Select(t => t.text).ToArray();
        Assert.Equal(5, piles.Length);
        Assert.All(piles, t => Assert.StartsWith("EXTRA\n+", t));
        // the duplicates are darkened by 0.4
        Assert.All(GameObject.FindGameObjectsWithTag("card_new"), c => Assert.Equal(0.6f,
            c.transform.Find("graphics_parent").Find("cardbackground").GetComponent<SpriteRenderer>().color.r, 3));

        // Closing the pack pays the gold, leaves the pool size unchanged and resets the streak to
        // 0, with the chest shown again.
        Start.Command("tap Darkening");
        Assert.Equal(gold.ToString(), Text("Gold"));
        Assert.Equal(pool, CloudVariables.get_pool_card_amount());
        Assert.Equal(0, CloudVariables.get_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES));
        Assert.True(GameObject.Find("Chest") != null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("card_new"));
    }
}
