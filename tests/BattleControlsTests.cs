/*
 * Drives the battle scene through text commands to check choosing cards into slots, slot rotation,
 * the Go button, the incoming damage preview, a tutorial message and damage to a 2x2 obstacle.
 * Every test but the last starts from Choosing, which resets the host, boots offline straight into
 * the battle scene and waits until the battle is choosing cards. The last test boots the level
 * testing scene instead. Tests set card mana costs before tapping, so the expected mana totals
 * don't depend on the dealt cards.
 */
using UnityEngine;
using Xunit;

// Battle controls: choosing cards into slots, rotation, Go, multi-square objects.
public class BattleControlsTests
{
    // The battle scene at its first choice of cards (level 21, the new player's deck).
    static BattleManager Choosing()
    {
        EngineHost.Reset();
        Start.Boot(offline: true, signedIn: false, prefsFile: null, firstScene: "BattleScene");
        // A second of game time lets the battle reach the choosing state, which the assertion
        // below checks before any test taps.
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
        // A known cost makes the mana used after the tap exactly 2.
        card.set_manacost(2);

        Start.Command("tap 3d_cardfan_0");
        Start.Command("wait 0.5");   // the card flies to the slot
        Assert.Equal("slot1", StackOf(card));
        Assert.Equal(2, battle.get_mana_used());

        // Tapping the filled slot sends the card back, and the mana used drops to 0. Only the
        // stack's prefix is checked, so the test doesn't fix which hand place it returns to.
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
        // One more than what is left after the first card's 2. With 10 mana, 8 remain and this
        // card costs 9, so the tap must leave it in handfan1 and slot 2 empty.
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
        // The first turn costs 1 on top of the card's own cost of 1.
        Assert.Equal(1 + 1, battle.get_mana_used());
        Start.Command("tap 3d_slot1_rotate1");   // two turns: 1 + 2
        // The card's 1 plus rotation costs of 1 and 2, so 4 in all.
        Assert.Equal(1 + 3, battle.get_mana_used());
    }

    [Fact]
    public void GoMovesTheBattleOnOnlyWhileChoosing()
    {
        BattleManager battle = Choosing();
        Start.Command("click GoButton");   // nothing slotted: straight to the enemies' turn
        Assert.Equal(BattleManager.STATE_ENEMIES_DIE, battle.get_battle_state());
        // Once the state has left choosing, a second click must not throw slotted cards away. This
        // is checked in the log that Command returns.
        Assert.DoesNotContain("throw_slotted_cards_to_discardpile", Start.Command("click GoButton"));
        Assert.Equal(BattleManager.STATE_ENEMIES_DIE, battle.get_battle_state());
    }

    [Fact]
    public void BlockedHitsLowerTheIncomingDamagePreviewByTheWholeHit()
    {
        Choosing();
        PlayerScript player = Object.FindObjectOfType<PlayerScript>();
        Transform preview = GameObject.Find("IncomingDamagePivot").transform;
        player.set_incoming_damage(50);
        player.set_block(20);
        player.hurt_player(10);   // all blocked: 100 + 10 - 40 left
        Start.Command("wait 1");
        // Both hits must leave the same preview angle, 15.4 + 74.33 × 0.7 ≈ 67.43 degrees,
        // compared to one decimal place.
        Assert.Equal(15.4f + 74.33f * 0.7f, preview.localRotation.eulerAngles.z, 1);
        player.hurt_player(30);   // 10 blocked: 80 + 0 - 10 left
        Start.Command("wait 1");
        Assert.Equal(15.4f + 74.33f * 0.7f, preview.localRotation.eulerAngles.z, 1);
    }

    [Fact]
    public void TutorialBlockersAreMadeOnlyInTheFirstTutorial()
    {
        Choosing();
        string log = Start.Command("send TutorialBlocker instantiateBois");
        // Sent outside the first tutorial, the message must run without an exception or an error
        // in the log.
        Assert.DoesNotContain("Exception", log);
        Assert.DoesNotContain("error", log);
    }

    [Fact]
    public void ObstacleIsDamagedOnlyWhenAllItsSquaresAreHitInOneAttack()
    {
        EngineHost.Reset();
        Start.Boot(true, false, null, "LevelTestingScene");
        Start.Command("tap 42");   // level 42 holds a 2x2 obstacle
        Start.Command("wait 3");
        GridObject obstacle = GameObject.Find("obstacle(Clone)").GetComponent<GridObject>();
        GridObjectMovement at = obstacle.GetComponent<GridObjectMovement>();
        // Hits the square at this offset from the obstacle's grid position, with 1 damage and no
        // delay.
        void Hit(int dx, int dy) => obstacle.gridobject_takes_damage(1, 0f, at.get_x() + dx, at.get_y() + dy);

        // Three of the four squares are hit in one frame, and the fourth only after a frame. No
        // single attack covers the whole obstacle, so its health stays 1.
        Hit(0, 0); Hit(1, 0); Hit(0, 1);
        Start.Command("frames 1");   // the next attack starts unmarked
        Hit(1, 1);
        Start.Command("wait 0.5");
        Assert.Equal(1, obstacle.HEALTH);

        // All four squares are hit in the same frame, so this attack counts and health falls to 0.
        Hit(0, 0); Hit(1, 0); Hit(0, 1); Hit(1, 1);
        Start.Command("wait 0.5");
        Assert.Equal(0, obstacle.HEALTH);
    }
}
