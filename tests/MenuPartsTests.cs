using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static StartJobsTests;

// Parts of the shop (job 12): the carousel's swipe and the real-money purchase.
public class MenuPartsTests
{
    [Fact]
    public void Swipe_SetsTheFlagOfItsDirectionForOneFrame()
    {
        EngineHost.Reset();
        new GameObject("Swipe").AddComponent<Swipe>();
        EngineHost.SetMouse(new Vector3(600f, 300f, 0f));
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.SetMouse(new Vector3(200f, 340f, 0f));
        EngineHost.Frame();
        Assert.False(Swipe.swipeLeft);

        EngineHost.SetMouseButton(0, false);
        EngineHost.Frame();
        Assert.True(Swipe.swipeLeft);
        Assert.False(Swipe.swipeRight);

        EngineHost.Frame();
        Assert.False(Swipe.swipeLeft);
    }

    [Fact]
    public void RealMoneyPack_EndsUnpaidWhileATestCompletedPurchaseAddsFiveCardsAndOpensThePack()
    {
        EngineHost.Reset();
        string log = Start.Boot(false, false, null, "ShopScene");
        Random.InitState(6);
        log = Until("frames 1", "OnPurchaseFailed", log + Start.Command("click BuyWithRealMoney"));
        Assert.Contains("declined", log);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'cardpack'", log);
        Assert.Equal(0, CloudVariables.get_value(CloudVariables.CARDS_IN_POOL));
        Assert.Equal(0, GameObject.Find("PackHolder").transform.childCount);

        GameObject.Find("GameManager").GetComponent<IAPManager>().ProcessPurchase(new PurchaseEventArgs(new Product(IAPManager.CARDPACK_CONSUMABLE)));
        Start.Command("wait 8");
        Assert.Equal(5, CloudVariables.get_value(CloudVariables.CARDS_IN_POOL));
        Assert.Equal(1, CloudVariables.get_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES));
        Assert.Equal(1, GameObject.Find("PackHolder").GetComponentInChildren<CardPackOpener>().animDone);
        GameObject[] cards = GameObject.FindGameObjectsWithTag("card_new");
        Assert.Equal(5, cards.Length);
        for (int i = 0; i < 5; i++)
            Assert.Contains(CloudVariables.get_pool(i), System.Array.ConvertAll(cards, c => c.GetComponent<CardInterface>().get_card_type()));
    }
}
