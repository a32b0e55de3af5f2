using UnityEngine;
using Xunit;

// Battle controls: choosing cards into slots, rotation, Go, multi-cell objects, bitmap text.
public class BattleControlsTests
{
    // The battle scene at its first choice of cards (level 21, the new player's deck).
    static BattleManager Choosing()
    {
        EngineHost.Reset();
        Start.Boot(offline: true, signedIn: false, prefsFile: null, firstScene: "BattleScene");
        Start.Command("wait 1");
        BattleManager battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();
        Assert.Equal(BattleManager.STATE_CHOOSING_CARDS, battle.get_battle_state());
        return battle;
    }

    static string StackOf(CardInterface card) => CardManager.get_stack_name(card.get_stack());

    [Fact]
    public void TappedHandCardGoesToASlotAndBack()
    {
        BattleManager battle = Choosing();
        CardInterface card = CardManager.get_card_in_stack("handfan0");
        card.set_manacost(2);

        Start.Command("tap 3d_cardfan_0");
        Start.Command("wait 0.5");   // the card flies to the slot
        Assert.Equal("slot1", StackOf(card));
        Assert.Equal(2, battle.get_mana_used());

        Start.Command("tap 3d_slot1");
        Assert.StartsWith("handfan", StackOf(card));
        Assert.Equal(0, battle.get_mana_used());
    }

    [Fact]
    public void CardCostingMoreThanTheManaLeftStaysInTheHand()
    {
        BattleManager battle = Choosing();
        CardManager.get_card_in_stack("handfan0").set_manacost(2);
        Start.Command("tap 3d_cardfan_0");
        CardInterface card = CardManager.get_card_in_stack("handfan1");
        card.set_manacost(battle.get_mana() - 2 + 1);

        Start.Command("tap 3d_cardfan_1");
        Assert.Equal("handfan1", StackOf(card));
        Assert.Equal(0, CardManager.get_number_of_cards_in_stack("slot2"));
    }

    [Fact]
    public void RotationsCountInTheManaUsed()
    {
        BattleManager battle = Choosing();
        CardInterface card = CardManager.get_card_in_stack("handfan0");
        card.set_manacost(1);
        Start.Command("tap 3d_cardfan_0");

        Start.Command("tap 3d_slot1_rotate1");
        Assert.Equal(1, card.get_rotated());
        Assert.Equal(1 + 1, battle.get_mana_used());
        Start.Command("tap 3d_slot1_rotate1");   // two turns: 1 + 2
        Assert.Equal(1 + 3, battle.get_mana_used());
    }

    [Fact]
    public void GoMovesTheBattleOnOnlyWhileChoosing()
    {
        BattleManager battle = Choosing();
        Start.Command("click GoButton");   // nothing slotted: straight to the enemies' turn
        Assert.Equal(BattleManager.STATE_ENEMIES_DIE, battle.get_battle_state());
        Start.Command("click GoButton");
        Assert.Equal(BattleManager.STATE_ENEMIES_DIE, battle.get_battle_state());
    }

    [Fact]
    public void MultiCellObjectIsDamagedOnlyWhenAllSquaresAreHitInOneAttack()
    {
        EngineHost.Reset();
        var go = new GameObject("obstacle");
        var movement = go.AddComponent<GridObjectMovement>();
        movement.WIDTH = 2; movement.HEIGHT = 2;
        movement.enabled = false;
        var squares = go.AddComponent<MustAttackAllSquares>();

        squares.take_damage(0, 0); squares.take_damage(1, 0); squares.take_damage(0, 1);
        Assert.False(squares.are_all_squares_damaged());
        squares.take_damage(1, 1);
        Assert.True(squares.are_all_squares_damaged());

        EngineHost.Frame();   // the next attack starts unmarked
        squares.take_damage(1, 1);
        Assert.False(squares.are_all_squares_damaged());
    }

    [Fact]
    public void BitmapFontShowsOneGlyphPerCharacterAndHidesTheRest()
    {
        EngineHost.Reset();
        var text = new GameObject("title_text_parent");
        var font = text.AddComponent<BitmapFont>();
        Sprite a = new Sprite(), b = new Sprite();
        font.characters = "AB";
        font.glyphs = new[] { a, b };
        for (int i = 0; i < 5; i++)
        {
            var child = new GameObject("char" + i);
            child.AddComponent<SpriteRenderer>();
            child.transform.SetParent(text.transform);
        }
        SpriteRenderer Glyph(int i) => text.transform.GetChild(i).GetComponent<SpriteRenderer>();

        font.print("Ba b");
        Assert.Equal(new[] { b, a, null, b }, new[] { Glyph(0).sprite, Glyph(1).sprite, Glyph(2).sprite, Glyph(3).sprite });
        Assert.False(Glyph(4).gameObject.activeSelf);
    }
}
