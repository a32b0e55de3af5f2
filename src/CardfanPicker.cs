using UnityEngine;

/// <summary>
/// Lets the player choose cards while the battle is in STATE_CHOOSING_CARDS: a tap on a hand card
/// (stacks handfan0-7) puts it in the first free slot (stacks slot1-4, positions 3d_slot1-4) when
/// its cost fits the mana left, a tap on a slotted card sends it back to a free hand place, and the
/// rotation icons of a slot (3d_slotN_rotate0 and 3d_slotN_rotate1, shown while the slot holds a
/// card) turn its card if the extra rotation cost fits. Taps are raycast from this Card Camera and
/// act on the nearest hit only, so the tutorial blockers over the hand stop them.
/// </summary>
public class CardfanPicker : MonoBehaviour
{
    private const int MAX_SLOTS = 4;
    private const int HAND_PLACES = 8;

    private Camera card_camera;
    private BattleManager battle;
    private CardInterface[] slotted_cards = new CardInterface[MAX_SLOTS];
    private Transform[] slot_positions = new Transform[MAX_SLOTS];
    private GameObject[,] rotation_icons = new GameObject[MAX_SLOTS, 2];

    public static int get_max_slots()
    {
        return MAX_SLOTS;
    }

    void Start()
    {
        card_camera = GetComponent<Camera>();
        battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();
        for (int i = 0; i < MAX_SLOTS; i++)
        {
            slot_positions[i] = GameObject.Find("3d_slot" + (i + 1)).transform;
            for (int direction = 0; direction < 2; direction++)
            {
                rotation_icons[i, direction] = GameObject.Find("3d_slot" + (i + 1) + "_rotate" + direction);
            }
        }
        show_rotation_icons();
    }

    void Update()
    {
        // A change is acted on only after the battle has counted the previous one, so the mana
        // left is never read stale.
        if (battle.get_battle_state() != BattleManager.STATE_CHOOSING_CARDS || CardManager.card_movement_happened)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            GameObject tapped = raycast();
            if (tapped == null) { return; }

            if (tapped.tag == "card_new")
            {
                CardInterface card = tapped.GetComponent<CardInterface>();
                string stack = CardManager.get_stack_name(card.get_stack());
                if (stack.StartsWith("handfan")) { move_to_slot(card); }
                else if (stack.StartsWith("slot")) { move_to_hand(card); }
                return;
            }
            for (int i = 0; i < MAX_SLOTS; i++)
            {
                for (int direction = 0; direction < 2; direction++)
                {
                    if (tapped == rotation_icons[i, direction]) { rotate_slot(i, direction); }
                }
            }
        }
    }

    private GameObject raycast()
    {
        Ray ray = card_camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100f))
        {
            return hit.collider.gameObject;
        }
        return null;
    }

    private void move_to_slot(CardInterface card)
    {
        if (card.get_manacost() > battle.get_mana() - battle.get_mana_used()) { return; }
        for (int i = 0; i < MAX_SLOTS; i++)
        {
            if (slotted_cards[i] == null)
            {
                slotted_cards[i] = card;
                place(card, "slot" + (i + 1), slot_positions[i]);
                show_rotation_icons();
                return;
            }
        }
    }

    private void move_to_hand(CardInterface card)
    {
        for (int i = 0; i < HAND_PLACES; i++)
        {
            if (CardManager.get_number_of_cards_in_stack("handfan" + i) == 0)
            {
                for (int s = 0; s < MAX_SLOTS; s++)
                {
                    if (slotted_cards[s] == card) { slotted_cards[s] = null; }
                }
                place(card, "handfan" + i, GameObject.Find("3d_cardfan_" + i).transform);
                show_rotation_icons();
                return;
            }
        }
    }

    private void place(CardInterface card, string stack, Transform position)
    {
        card.move(position.name, CardVisualizer.FRONT_TO_FRONT_LINEAR, 0.2f, 0f);
        card.set_stack(stack);
        card.gameObject.GetComponent<CardVisualizer>().set_follow_target(position);
        CardManager.set_card_on_top_of_stack(card);
        CardManager.card_movement_happened = true;
    }

    private void rotate_slot(int slot, int direction)
    {
        CardInterface card = slotted_cards[slot];
        if (card == null) { return; }

        // Same turn count as CardInterface.rotate, priced as BattleManager.get_mana_used does.
        int rotated_after = card.get_rotated() + (direction == 1 ? 1 : -1);
        if (rotated_after == 3) { rotated_after = -1; }
        if (rotated_after == -2) { rotated_after = 2; }
        int rotations = battle.get_cardslot_rotations();
        int rotations_after = rotations - Mathf.Abs(card.get_rotated()) + Mathf.Abs(rotated_after);
        int mana_on_cards = battle.get_mana_used() - rotations * (rotations + 1) / 2;
        if (mana_on_cards + rotations_after * (rotations_after + 1) / 2 > battle.get_mana()) { return; }

        card.rotate(direction);
        CardManager.card_movement_happened = true;
    }

    private void show_rotation_icons()
    {
        for (int i = 0; i < MAX_SLOTS; i++)
        {
            for (int direction = 0; direction < 2; direction++)
            {
                if (rotation_icons[i, direction] != null)
                {
                    rotation_icons[i, direction].SetActive(slotted_cards[i] != null);
                }
            }
        }
    }

    /// <summary>
    /// Called once the slotted cards have gone to the discard pile.
    /// </summary>
    public void clear_slots()
    {
        for (int i = 0; i < MAX_SLOTS; i++)
        {
            slotted_cards[i] = null;
        }
        show_rotation_icons();
    }
}
