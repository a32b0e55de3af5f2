using UnityEngine;
using Xunit;

// Battle controls (issue 5): multi-cell objects, bitmap text.
public class BattleControlsTests
{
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

        font.print("A");
        Assert.Equal(a, Glyph(0).sprite);
        for (int i = 1; i < 5; i++) Assert.False(Glyph(i).gameObject.activeSelf);
        Assert.True(Glyph(0).gameObject.activeSelf);
    }
}
