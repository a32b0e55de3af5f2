/*
 * Holds one card's state (type, costs, keywords, stack index and a 5x5 move grid) and passes
 * display work to a CardVisualizer on the same object. The visualizer is fetched lazily through
 * get_pointers, so any public method may run before Start. visualize loads the card's data from
 * CardDatabase and then, for randomized cards, applies the rotation or mirror chosen in Awake when
 * the card has the SCRAMBLE or MIRROR keyword. Grid readers treat cells as empty, step, attack or
 * start, and get_grid_relative_to_start reads cells as offsets from the start cell.
 */
using UnityEngine;

public class CardInterface : MonoBehaviour
{
    private CardVisualizer card_visualizer;
    /// <summary>
    /// Set once the CardVisualizer has been fetched; public methods check it so they still work
    /// when called before Start.
    /// </summary>
    private bool pointers = false;
    /// <summary>
    /// -10 matches no card index, so the first visualize call always takes the full
    /// set_card_visuals path.
    /// </summary>
    private int card_type = -10;
    private int manacost;
    private int block_amount;
    private int draw_amount;
    private int chakra_amount;
    private int rarity;
    private CardDatabase.keyword[] keywords;
    private int scramble_state;
    private int mirror_state;
    private int synergy_discount = 0;

    /// <summary>
    /// Quarter-turn counter that rotate keeps within -1..2; visualize resets it to 0.
    /// </summary>
    private int rotated = 0;
    void Awake()
    {
        // Each new card refreshes CardManager's static card list so that the registry includes it.
        CardManager.recount_cards();
        randomize_scrable_and_mirror_state();
    }
    void Start()
    {
        if(!pointers) { get_pointers(); }
    }
    void get_pointers()
    {
        card_visualizer = gameObject.GetComponent<CardVisualizer>();
        pointers = true;
        // The first lookup also puts the card on layer 0.
        set_layer(0);
    }
    public void move(string target_position_name, int animation_type, float length, float pre_delay)
    {
        if(!pointers) { get_pointers(); }

        //default values (if position is not given, previous position is used.)
        Vector3 new_position = transform.position;
        // Position, scale and z rotation all start from the current transform, so if no object has
        // the given name the card animates in place.
        Vector3 new_scale = transform.localScale;
        float new_rotation = transform.localRotation.eulerAngles.z;

        //where to animate?
        GameObject target_position = null;
        target_position = GameObject.Find(target_position_name);

        //animate to position
        if(target_position != null)
        {
            new_position = target_position.transform.position;
            new_scale = target_position.transform.localScale;
            new_rotation = target_position.transform.localRotation.eulerAngles.z;
        }

        //move
        card_visualizer.start_moving(new_position, new_scale, new_rotation, animation_type, length, pre_delay);
    }
    /// <summary>
    /// If the type has not changed, only the grid and mana are refreshed, with the current synergy
    /// discount; a new type loads the full visuals. Randomized cards then get their scramble or
    /// mirror transform.
    /// </summary>
    public void visualize(int index, bool randomized)
    {
        card_is_randomized = randomized;

        if(card_type == index)
        {
            CardDatabase.set_card_grid_and_mana(card_visualizer, index, synergy_discount);
        }
        else
        {
            if (!pointers) { get_pointers(); }
            card_type = index;
            CardDatabase.set_card_visuals(card_visualizer, index);
        }

        if(card_is_randomized)
        {
            set_grid_by_scrable_and_mirror_state();
        }

        // The grid just loaded from the database is unrotated, so the counter restarts.
        rotated = 0;
    }

    private int stack = -1;
    public int get_stack() { return stack; }
    public void set_stack(string stack_name) { set_stack(CardManager.get_stack_index_by_name(stack_name)); }
    public void set_stack(int stack_index) { stack = stack_index; }

    public int get_card_type() { return card_type; }
    /// <summary>
    /// The discount is subtracted and the result clamped to 0..99: a cost of 2 with a discount of 3
    /// gives 0.
    /// </summary>
    public int get_manacost() { return Mathf.Clamp(manacost-synergy_discount, 0, 99); }
    public void set_manacost(int value) { manacost = value; }
    public int get_block_amount() { return block_amount; }
    public int get_chakra_amount() { return chakra_amount; }
    public void set_chakra_amount(int value) { chakra_amount = value;  }
    public void set_block_amount(int value) { block_amount = value; }
    public void set_layer(int index)
    {
        if(!pointers) { get_pointers(); }
        card_visualizer.set_layer(index);
    }
    public void set_layer_in_front_of_ui(int index)
    {
        if(!pointers) { get_pointers(); }
        card_visualizer.set_layer_in_front_of_ui(index);
    }
    public int get_layer()
    {
        if(!pointers) { get_pointers(); }
        return card_visualizer.get_layer();
    }
    public int get_draw_amout() { return draw_amount; }
    public void set_draw_amount(int value) { draw_amount = value; }
    public int get_rarity() { return rarity; }
    public void set_rarity(int value) { rarity = value; }

    public int get_rotated() { return rotated; }

    public int get_synergy_discount() { return synergy_discount; }
    public void set_synergy_discount(int value) 
    {
        synergy_discount = value;
        if(!pointers) { get_pointers(); }
        // The visualizer receives the base cost and the discount separately.
        card_visualizer.set_mana_cost(manacost, synergy_discount); 
    }

    public void set_keywords(CardDatabase.keyword[] k)
    {
        // Copies the first three entries, so k needs at least three elements; get_keyword needs
        // this to have run, because keywords starts out null.
        keywords = new CardDatabase.keyword[3];
        keywords[0] = k[0];
        keywords[1] = k[1];
        keywords[2] = k[2];
    }
    public bool get_keyword(CardDatabase.keyword key)
    {
        if (keywords[0] == key || keywords[1] == key || keywords[2] == key) { return true; }
        return false;
    }

    //grid
    //0 = empty   1 = step    2 = attack    3 = start
    int[,] grid = new int[5, 5];
    bool card_is_randomized = true;
    public int get_grid(int x, int y)
    {
        // Out-of-range indexes are logged and read as 0 (empty).
        if(x < 0 || y < 0 || x >= 5 || y >= 5)
        {
            Debug.Log("CardInterface: get_grid(): invalid indexes! x=" + x + " y=" + y);
            return 0;
        }
        return grid[x,y];
    }
    public bool is_there_step_in_grid()
    {
        for(int y = 0; y < 5; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                if (grid[x, y] == 1) { return true; }
            }
        }
        return false;
    }
    public bool is_there_attack_in_grid()
    {
        for (int y = 0; y < 5; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                if (grid[x, y] == 2) { return true; }
            }
        }
        return false;
    }
    public void set_grid(int x, int y, int value)
    {
        if (x < 0 || y < 0 || x >= 5 || y >= 5)
        {
            Debug.Log("CardInterface: set_grid(): invalid indexes! x=" + x + " y=" + y);
            return;
        }
        grid[x, y] = value;
    }

    public int get_grid_relative_to_start(int x, int y)
    {
        // The scan keeps the last start cell it finds (highest x, then highest y) if a grid holds
        // more than one.
        int start_x = -1, start_y = -1;
        for(int i = 0; i < 5; i++)
        {
            for(int j = 0; j < 5; j++)
            {
                if(grid[i,j] == 3) //start position
                {
                    start_x = i;
                    start_y = j;
                }
            }
        }
        if(start_x == -1)
        {
            Debug.Log("CardInterface: get_grid_relative_to_start(): error! card has no start! type=" + card_type);
            return 0;
        }

        // Example: with the start at (2,2), offset (1,-1) reads grid[3,1]; offsets that land
        // outside the 5x5 grid read as empty.
        int real_x = x + start_x;
        int real_y = y + start_y;

        if(real_x < 0 || real_y < 0 || real_x >= 5 || real_y >= 5)
        {
            return 0;
        }

        return grid[real_x, real_y];
    }

    /// <summary>
    /// Builds a rotated copy and hands it to the visualizer. Direction 1 maps new_grid[y,x] =
    /// grid[x,4-y], and any other value maps new_grid[y,x] = grid[4-x,y], so new_grid[0,0] takes
    /// grid[0,4] or grid[4,0] respectively.
    /// </summary>
    public void rotate(int direction)
    {
        int[,] new_grid = new int[5, 5];

        for (int y = 0; y < 5; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                int new_x = 4 - x;
                int new_y = y;
                int v = grid[new_x, new_y];

                if(direction == 1)
                {
                    new_x = x;
                    new_y = 4 - y;
                    v = grid[new_x, new_y];
                }

                new_grid[y, x] = v;
            }
           
        }
        card_visualizer.set_grid(new_grid);
        // Wraparound keeps four states: direction 1 takes 2 to 3, which becomes -1; the other
        // direction takes -1 to -2, which becomes 2.
        if(direction == 1)
        {
            rotated++;
            if(rotated == 3) { rotated = -1; }
        }
        else
        {
            rotated--;
            if(rotated == -2) { rotated = 2; } 
        }
       
    }
    public void mirror()
    {
        int[,] new_grid = new int[5, 5];
        for (int y = 0; y < 5; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                // Example: new_grid[0,0] takes grid[4,0], and new_grid[4,4] takes grid[0,4].
                new_grid[y, x] = grid[4 - y, x];
            }
        }
        card_visualizer.set_grid(new_grid);
    }
    public void randomize_scrable_and_mirror_state()
    {
        // Integer Random.Range excludes its max, so scramble_state is -1, 0 or 1 and mirror_state
        // is 0 or 1.
        scramble_state = Random.Range(-1, 2);
        mirror_state = Random.Range(0, 2);
    }
    public void set_grid_by_scrable_and_mirror_state()
    {
        // A scramble_state of -1 turns one way, 1 turns the other way, and 0 leaves the grid
        // unturned.
        if(get_keyword(CardDatabase.keyword.SCRAMBLE)) //scramble logic
        {
            if(scramble_state == -1) { rotate(0); }
            if (scramble_state == 1) { rotate(1); }
        }
        if (get_keyword(CardDatabase.keyword.MIRROR) && mirror_state == 1) //mirror logic
        {
            mirror();
        }
    }
}
