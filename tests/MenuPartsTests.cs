/*
 * Drives the shop's real-money button in the booted game. It expects the store to report a failed
 * purchase, with the card pool and the pack holder left empty. It then hands IAPManager a
 * completed purchase directly and expects five pool cards and a fully opened pack. The Until
 * polling helper comes from StartJobsTests through the static using.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static StartJobsTests;

// Part of the shop (job 12): the real-money purchase.
public class MenuPartsTests
{
    [Fact]
    public void RealMoneyPack_EndsUnpaidWhileATestCompletedPurchaseAddsFiveCardsAndOpensThePack()
    {
        EngineHost.Reset();
        string log = Start.Boot(false, false, null, "ShopScene");
        Random.InitState(6);
        // Single frames run until the store's failure answer arrives, with the boot output kept at
        // the front of the searched log.
        log = Until("frames 1", "OnPurchaseFailed", log + Start.Command("click BuyWithRealMoney"));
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
        // Each of the first five pool entries must match one of the new cards' types, in any
        // order.
        for (int i = 0; i < 5; i++)
            Assert.Contains(CloudVariables.get_pool(i), System.Array.ConvertAll(cards, c => c.GetComponent<CardInterface>().get_card_type()));
    }
}
