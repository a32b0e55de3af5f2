using System;
using System.Collections.Generic;
using UnityEngine;

// The scenes' prefabs: each made once, under its name, and kept until the engine is reset.
public static class Prefabs
{
    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    // The prefab of that name; the first time (and after a reset) fill gives it its parts.
    public static GameObject Made(string name, Action<GameObject> fill)
    {
        GameObject p;
        if (!made.TryGetValue(name, out p) || p == null)
        {
            made[name] = p = EngineHost.Prefab(name);
            fill(p);
        }
        return p;
    }

    public static GameObject Card()
    {
        return Made("card", FillCard);
    }

    // The card: CardInterface and CardVisualizer on a tapped box, tagged card_new, with the
    // graphics children CardVisualizer and CardDatabase fill in; CardPuller (drag, deck scene only).
    static void FillCard(GameObject card)
    {
        card.tag = "card_new";
        card.AddComponent<BoxCollider>();
        GameObject g = Common.Child(card, "graphics_parent");
        Font(Common.Child(g, "title_text_parent"), 20);
        GameObject grid = Common.Child(g, "grid_parent");
        for (int j = 0; j < 5; j++)
            for (int i = 0; i < 5; i++)
                Common.Child(grid, "grid" + i + j, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 3;
        GameObject keywords = Common.Child(g, "keyword_parent");
        for (int i = 0; i < 3; i++)
        {
            Common.Child(keywords, "keyword_" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 3;
            Font(Common.Child(g, "keyword_text_parent_" + i), 12);
        }
        GameObject background = Common.Child(g, "cardbackground", typeof(SpriteRenderer));
        foreach (string b in new[] { "border_left", "border_right", "border_top", "border_bottom" })
            Common.Child(background, b, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 1;
        Common.Child(g, "backbackground", typeof(SpriteRenderer));
        GameObject mana = Common.Child(g, "mana_icon", typeof(SpriteRenderer));
        mana.GetComponent<SpriteRenderer>().sortingOrder = 2;
        Common.Child(mana, "mana_number", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 3;
        Common.Child(g, "art", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 1;
        Common.Child(g, "rarity", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 2;

        CardVisualizer v = card.AddComponent<CardVisualizer>();
        v.sprite_gridicon = new[] { Common.Sprite("grid_step"), Common.Sprite("grid_attack"), Common.Sprite("grid_start") };
        v.sprite_cardbackgrounds = Common.Sprites("card_front_", 2);
        v.sprite_backbackgrounds = Common.Sprites("card_back_", 1);
        v.sprite_keywordicon = new Sprite[9];
        for (int i = 0; i < 9; i++) v.sprite_keywordicon[i] = Common.Sprite("keyword_" + (CardDatabase.keyword)(i + 1));
        v.sprite_manabackground = Common.Sprites("mana_icon_", 1);
        v.sprite_mananumber = Common.Sprites("mana_", 11);
        v.sprite_art = Common.Sprites("card_art_", 12);
        v.sprite_bordervertical = Common.Sprites("border_vertical_", 1);
        v.sprite_borderhorizontal = Common.Sprites("border_horizontal_", 1);
        v.sprite_rarity = Common.Sprites("rarity_", 5);
        card.AddComponent<CardInterface>();
        card.AddComponent<CardPuller>();
    }

    // A BitmapFont line: one glyph child per character place.
    static void Font(GameObject line, int places)
    {
        BitmapFont f = line.AddComponent<BitmapFont>();
        f.glyphs = new Sprite[f.characters.Length];
        for (int i = 0; i < f.glyphs.Length; i++) f.glyphs[i] = Common.Sprite("glyph_" + f.characters[i]);
        for (int i = 0; i < places; i++)
            Common.Child(line, "glyph" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sortingOrder = 4;
    }
}
