/*
 * Keeps a static registry of card objects tagged card_new and a list of named stacks, where each
 * stack is identified by its position in the stacks array. Cards record their own membership as a
 * stack index (-1 for none), so every stack query scans all registered cards. Within a stack layer
 * 0 is the top, and set_card_on_top_of_stack pushes the other cards down by one. card_interfaces
 * is filled by recount_cards, which CardInterface.Awake calls for each new card.
 */
using UnityEngine;

public class CardManager : MonoBehaviour
{
    static GameObject[] cards;
    static CardInterface[] card_interfaces;
    static string[] stacks;
    static int number_of_cards;
    static int number_of_stacks;
    public static bool card_movement_happened = false;

    //TEST
    public static void TESTSHOWCARDS()
    {
        Debug.Log("TESTSHOWCARDS() KORTTIEN MÄÄRÄ=" + number_of_cards);
        for (int i = 0; i < number_of_cards; i++)
        {
            int stack = card_interfaces[i].get_stack();
            Debug.Log(" ------> " + (i+1) + "/" + number_of_cards + "    type=" + card_interfaces[i].get_card_type()
                + " layer=" + card_interfaces[i].get_layer()
                + "  stack=" + get_stack_name(stack));
        }
    }
    /// <summary>
    /// Debug helper that logs each stack with its card count and the indexes and layers of its
    /// cards.
    /// </summary>
    public static void TESTSHOWSTACKS()
    {
        Debug.Log("TESTSHOWSTACKS() PAKKOJEN MÄÄRÄ=" + number_of_stacks);
        for (int stack = 0; stack < number_of_stacks; stack++)
        {
            string msg = "--> " + stacks[stack] + "[N=" + get_number_of_cards_in_stack(stack) + "]:";
            for (int i = 0; i < number_of_cards; i++)
            {
                if(card_interfaces[i].get_stack() == stack)
                {
                    msg += i + "(l=" + card_interfaces[i].get_layer() +") ";
                }
            }
            Debug.Log(msg);
        }
    }
    public static int get_number_of_cards() { return number_of_cards; }
    public static int get_number_of_stacks() { return number_of_stacks; }

    public static void recount_cards()
    {
        // Rebuilds both arrays from scratch; their order follows FindGameObjectsWithTag, and that
        // order decides which card get_card_in_stack returns first.
        cards = GameObject.FindGameObjectsWithTag("card_new");
        number_of_cards = cards.Length;
        card_interfaces = new CardInterface[number_of_cards];
        for (int i = 0; i < number_of_cards; i++)
        {
            card_interfaces[i] = cards[i].GetComponent<CardInterface>();
        }
    }
    public static void delete_stacks()
    {
        // Only the count is reset; old names stay in the array until create_stack overwrites them.
        // Cards are recounted and detached with -1.
        number_of_stacks = 0;
        recount_cards();
        for (int i = 0; i < number_of_cards; i++)
        {
            card_interfaces[i].set_stack(-1);
        }
    }
    public static void create_stack(string new_stack_name)
    {
        //check if we have already such stack
        bool already_exist = false;
        // A duplicate name is ignored, so each name maps to exactly one index.
        for (int i = 0; i < number_of_stacks; i++)
        {
            if (stacks[i] == new_stack_name)
            {
                already_exist = true;
            }
        }

        //create the stack
        if (!already_exist)
        {
            // The array grows by one for each new stack, and the new stack's index equals the
            // previous count.
            string[] new_stacks = new string[number_of_stacks+1];

            //copy old stacks (if there were any)
            for (int i = 0; i < number_of_stacks; i++)
            {
                new_stacks[i] = stacks[i];
            }

            stacks = new_stacks;
            stacks[number_of_stacks] = new_stack_name;
            number_of_stacks++;
        }
    }
    public static string get_stack_name(int stack_index)
    {
        // An out-of-range index, including -1, returns the text ERROR.
        if (stack_index < 0 || stack_index >= number_of_stacks) { return "ERROR"; }
        return stacks[stack_index];
    }
    public static int get_stack_index_by_name(string stack_name)
    {
        for (int i = 0; i < number_of_stacks; i++)
        {
            if (stacks[i] == stack_name) { return i; }
        }
        // -1 for an unknown name; the index overloads treat it as no stack and return 0 cards or
        // null.
        return -1;
    }
    public static int get_number_of_cards_in_stack(string stack_name)
    {
        return get_number_of_cards_in_stack(get_stack_index_by_name(stack_name));
    }
    public static int get_number_of_cards_in_stack(int stack_index)
    {
        if (stack_index < 0 || stack_index >= number_of_stacks) { return 0; }
        int count = 0;
        for (int i = 0; i < number_of_cards; i++)
        {
            if (card_interfaces[i].get_stack() == stack_index) { count++; }
        }
        return count;
    }
    public static CardInterface get_card_in_stack(string stack_name)
    {
        return get_card_in_stack(get_stack_index_by_name(stack_name));
    }
    /// <summary>
    /// Returns the first match in card_interfaces order, which need not be the card on layer 0.
    /// </summary>
    public static CardInterface get_card_in_stack(int stack_index)
    {
        if (stack_index < 0 || stack_index >= number_of_stacks) { return null; }
        for (int i = 0; i < number_of_cards; i++)
        {
            if (card_interfaces[i].get_stack() == stack_index) 
            { 
                return card_interfaces[i]; 
            }
        }
        return null;
    }
    /// <summary>
    /// Every card in the stack, this one included, moves down one layer, and then this card is set
    /// to 0. Example: with A on 0 and B on 1, bringing B up gives A 1 and B 2, then B 0.
    /// </summary>
    public static void set_card_on_top_of_stack(CardInterface card_interface)
    {
        int stack_index = card_interface.get_stack();
        // A card without a valid stack is left unchanged.
        if (stack_index < 0 || stack_index >= number_of_stacks) { return; }

        //move old cards below

        for (int i = 0; i < number_of_cards; i++)
        {
            if (card_interfaces[i].get_stack() == stack_index)  //of same stack
            {
                card_interfaces[i].set_layer(card_interfaces[i].get_layer()+1);
            }
        }

        card_interface.set_layer(0);
    }
}
