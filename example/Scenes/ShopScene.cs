/*
 * Builds the shop scene: a Swipe object, a canvas with the connection panel, four carousel items,
 * the buttons, bonus bar and timer texts, the overlay images and the pack holder. Five scaled
 * world slots sit outside the canvas. The objects ShopManager needs are then handed to it, some by
 * direct field and some through Common.Set by name. The card pack and the two info panels go in as
 * prefabs made by the helpers below.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The shop: pack buttons, daily timer, bonus bar and chest, the carousel, info panels, the pack
// opened in PackHolder over the Darkening, the five world slots its cards fly to, the connection
// watch and the swipe reader. Only what ShopManager, CardPackOpener, IAPManager, PanelScript and
// ConnectivityChecker look up.
public static class ShopSceneBuilder
{
    public static void Build()
    {
        Common.GameManager();
        Common.MainCamera();
        new GameObject("Swipe").AddComponent<Swipe>();
        GameObject canvas = Common.Canvas();

        new GameObject("ConnectionChecker").AddComponent<ConnectivityChecker>();
        GameObject connection = Common.Child(canvas, "ConnectionPanel", typeof(RectTransform), typeof(Image));
        Common.Text(connection, "NoConnectionText", "NO INTERNET CONNECTION");
        Common.Button(connection, "RetryConnection");

        // The carousel: four items, item 2 (the pack offer) in the middle, one slide apart; the
        // others are locked (ShopManager's overlay).
        List<GameObject> carousel = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            GameObject item = Common.Child(canvas, "Carousel" + i, typeof(RectTransform), typeof(Image));
            // x = -700 × (2 - i), so items 0 to 3 sit at -1400, -700, 0 and 700, with item 2
            // centred.
            item.GetComponent<RectTransform>().anchoredPosition = new Vector2(-700f * (2 - i), 0f);
            carousel.Add(item);
        }
        foreach (string b in new[] { "ClaimFree", "BuyWithGold", "BuyWithRealMoney", "Back", "InfoButton" })
            Common.Button(canvas, b);
        Button bonusBar = Common.Button(canvas, "BonusBar");
        RectTransform bar = Common.Child(bonusBar.gameObject, "Bar", typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>();
        // A zero x scale starts the bonus bar empty.
        bar.localScale = new Vector3(0f, 1f, 1f);
        Common.Text(canvas, "TimerTextTitle", "NEXT FREE PACK IN");
        Common.Text(canvas, "TimerText");
        Common.Text(canvas, "BonusCount");
        foreach (string o in new[] { "NotFree", "Chest", "OpenChest" })
            Common.Child(canvas, o, typeof(RectTransform), typeof(Image));
        Image locked = Common.Child(canvas, "LockedContent", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        // The Darkening starts black with alpha 0, so it is fully transparent.
        Common.Child(canvas, "Darkening", typeof(RectTransform), typeof(Image)).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        Common.Child(canvas, "PackHolder", typeof(RectTransform));
        GameObject panelHolder = Common.Child(canvas, "PanelHolder", typeof(RectTransform));
        // Slot_0 to Slot_4 are root objects, not under the canvas, each at double scale in x and
        // y.
        for (int i = 0; i < 5; i++)
            new GameObject("Slot_" + i).transform.localScale = new Vector3(2f, 2f, 1f);

        ShopManager shop = new GameObject("_Scripts").AddComponent<ShopManager>();
        // Both info panels share the same InfoPanel layout; only their names differ.
        shop.infoPanels = new List<GameObject> { Prefabs.Made("PackInfoPanel", InfoPanel), Prefabs.Made("BonusInfoPanel", InfoPanel) };
        shop.panelHolder = panelHolder;
        Common.Set(shop, "bar", bar);
        // Gold, ContinueText, Forward and Backward are created right inside the Set calls that
        // hand them over.
        Common.Set(shop, "goldObject", Common.Text(canvas, "Gold").gameObject);
        Common.Set(shop, "continueText", Common.Text(canvas, "ContinueText").gameObject);
        Common.Set(shop, "cardPack", Prefabs.Made("CardPack", CardPack));
        Common.Set(shop, "forward", Common.Button(canvas, "Forward"));
        Common.Set(shop, "backward", Common.Button(canvas, "Backward"));
        Common.Set(shop, "lockedContent", locked.gameObject);
        // carouselContents gets the list in the order built, so index 0 is the leftmost item.
        Common.Set(shop, "carouselContents", carousel);
    }

    // The pack CardPackOpener animates: it rises from below, bursts and spills five cards.
    static void CardPack(GameObject pack)
    {
        pack.AddComponent<RectTransform>();
        CardPackOpener opener = pack.AddComponent<CardPackOpener>();
        GameObject inner = Common.Child(pack, "Pack", typeof(RectTransform), typeof(Image));
        // The inner Pack, not the prefab root, carries the -1500 offset, and it is what the opener
        // receives as cardPack.
        inner.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -1500f);
        Common.Set(opener, "cardPack", inner);
        Common.Set(opener, "knotLeft", Common.Child(pack, "KnotLeft", typeof(RectTransform), typeof(Image)));
        Common.Set(opener, "knotRight", Common.Child(pack, "KnotRight", typeof(RectTransform), typeof(Image)));
        Common.Set(opener, "flash", Common.Child(pack, "Flash", typeof(RectTransform), typeof(Image)));
        Common.Set(opener, "slash", Common.Child(pack, "Slash", typeof(RectTransform), typeof(Image)));
        Common.Set(opener, "emptyCard", Prefabs.Card());
        Common.Set(opener, "goldPile", Prefabs.Made("GoldPile", goldPile =>
        {
            // The gold pile starts with zero x scale, so it is invisible until widened.
            goldPile.transform.localScale = new Vector3(0f, 1f, 1f);
            GameObject pile = Common.Child(goldPile, "pile", typeof(SpriteRenderer));
            pile.GetComponent<SpriteRenderer>().sprite = Common.Sprite("gold_pile");
            Common.Child(pile, "text", typeof(TextMesh));
        }));
    }

    // An info panel PanelScript closes with its close button or its background.
    static void InfoPanel(GameObject panel)
    {
        panel.AddComponent<RectTransform>();
        Common.Button(panel, "PanelBG");
        Common.Text(panel, "PanelText");
        Common.Button(panel, "PanelCloseButton");
        // PanelScript is added after the panel's buttons exist.
        panel.AddComponent<PanelScript>();
    }
}
