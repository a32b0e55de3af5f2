using System;
using UnityEngine;

// Prefabs several scenes instantiate, with blank placeholder sprites.
public static class Prefabs
{
    // A card: CardInterface, CardVisualizer (with every sprite array CardDatabase indexes) and the
    // child layout CardVisualizer finds under graphics_parent. Tagged card_new, with a box
    // collider for the raycasts that pick cards.
    public static GameObject Card()
    {
        GameObject card = EngineHost.Prefab("Card");
        card.tag = "card_new";
        card.AddComponent<BoxCollider>();
        CardVisualizer v = card.AddComponent<CardVisualizer>();
        v.sprite_gridicon = Common.Sprites("gridicon", 3);
        v.sprite_cardbackgrounds = Common.Sprites("cardbackground", 2);
        v.sprite_backbackgrounds = Common.Sprites("backbackground", 1);
        v.sprite_keywordicon = Common.Sprites("keywordicon", 9);
        v.sprite_manabackground = Common.Sprites("manabackground", 1);
        v.sprite_mananumber = Common.Sprites("mananumber", 11);
        v.sprite_art = Common.Sprites("art", 12);
        v.sprite_bordervertical = Common.Sprites("bordervertical", 1);
        v.sprite_borderhorizontal = Common.Sprites("borderhorizontal", 1);
        v.sprite_rarity = Common.Sprites("rarity", 5);
        card.AddComponent<CardInterface>();

        GameObject g = Common.Child(card, "graphics_parent");
        Glyphs(Common.Child(g, "title_text_parent", typeof(BitmapFont)), 20);
        for (int i = 0; i < 3; i++) Glyphs(Common.Child(g, "keyword_text_parent_" + i, typeof(BitmapFont)), 12);
        GameObject grid = Common.Child(g, "grid_parent");
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 5; y++)
                Common.Child(grid, "grid" + x + y, typeof(SpriteRenderer));
        GameObject back = Common.Child(g, "cardbackground", typeof(SpriteRenderer));
        foreach (string b in new[] { "border_left", "border_right", "border_top", "border_bottom" })
            Common.Child(back, b, typeof(SpriteRenderer));
        Common.Child(g, "backbackground", typeof(SpriteRenderer));
        GameObject keywords = Common.Child(g, "keyword_parent");
        for (int i = 0; i < 3; i++) Common.Child(keywords, "keyword_" + i, typeof(SpriteRenderer));
        GameObject mana = Common.Child(g, "mana_icon", typeof(SpriteRenderer));
        Common.Child(mana, "mana_number", typeof(SpriteRenderer));
        Common.Child(g, "art", typeof(SpriteRenderer));
        Common.Child(g, "rarity", typeof(SpriteRenderer));
        return card;
    }

    // A bitmap-font line: one glyph sprite renderer per character place.
    static void Glyphs(GameObject line, int places)
    {
        for (int i = 0; i < places; i++) Common.Child(line, "glyph" + i, typeof(SpriteRenderer));
    }
}
