/*
 * Builds the card objects for a battle. Start looks up PlayerInfo and recreates every card stack
 * through CardManager. It then fills the startdeck stack with either a scripted tutorial deck or
 * the player's shuffled twenty-card deck. After a victory, instantiate_achieved_cards spawns the
 * won cards into the achieved_deck stack and records the arc reference points. Each later call to
 * update_achieved_cards_movement advances a shared timer; after 0.2 seconds it lays the cards
 * along a sagging arc, and it eases the victory button and gained-cards text into place.
 * Separately, analyze_levels scores stored levels by enemy strength and logs them sorted.
 */
using UnityEngine;

public class CardInstantiater : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned for every card created here; every creation path reads a CardInterface
    /// component from the clone straight after Instantiate.
    /// </summary>
    public GameObject card_prefab;
    /// <summary>
    /// Stays null when no GameManager object exists; Start then skips the tutorial check and
    /// instantiate_deck falls back to a fixed deck.
    /// </summary>
    PlayerInfo playerInfo;

    /// <summary>
    /// Arc end points and middle reference for the achieved cards, found in
    /// instantiate_achieved_cards and read later by update_achieved_cards_movement, so that method
    /// must run first.
    /// </summary>
    Transform winslot0;
    Transform winslot1;
    Transform winslot;
    /// <summary>
    /// How far the average height of the two end slots lies above the middle slot; used as the
    /// depth of the sine sag.
    /// </summary>
    float winslot_height;
    /// <summary>
    /// Count of cards won; zero makes update_achieved_cards_movement skip its card and button work.
    /// </summary>
    int number_of_winslots;
    /// <summary>
    /// Seconds since instantiate_achieved_cards reset it, advanced by Time.deltaTime on each update
    /// call.
    /// </summary>
    float achieved_cards_timer;
    /// <summary>
    /// Latches after the arc targets are built, so they are created and the cards sent only once.
    /// </summary>
    bool achieved_cards_moved;
    /// <summary>
    /// Scale of the gained-cards text captured at spawn time, so the per-call scaling is relative
    /// to it rather than compounding.
    /// </summary>
    Vector3 achieved_text_scale;


    // Use this for initialization
    void Start()
    {
        GameObject game_manager = GameObject.Find("GameManager");
        if (game_manager != null)
        {
            playerInfo = game_manager.GetComponent<PlayerInfo>();
        }
        // The stacks must exist before either deck builder runs, because both assign every new
        // card to the startdeck stack.
        create_stacks();

        // Tutorial decks apply only to levels 1 through 5 at stage 0; every other case, including
        // a missing PlayerInfo, builds the normal deck.
        if (playerInfo != null && playerInfo.getCurrentLevel() >= 1 && playerInfo.getCurrentLevel() <= 5 && playerInfo.getCurrentStage()==0)
        {
            Debug.Log("instantiate tutorial deck");
            Instantiate_tutorial_deck(playerInfo.getCurrentLevel());
        } else
        {
            Debug.Log("instantiate actual deck.");
            instantiate_deck();
        }
    }

    /// <summary>
    /// Scores levels 1 to 69 by temporarily instantiating each enemy prefab they contain, then logs
    /// name, score and victory condition in descending score order.
    /// </summary>
    private void analyze_levels()
    {
        int max_levels = 70;
        int counter = 0;
        float[] values = new float[max_levels];
        string[] level_names = new string[max_levels];
        LevelDatabase.VICTORY_CONDITION[] victory_conditions = new LevelDatabase.VICTORY_CONDITION[max_levels];

        LevelDatabase level_database = GameObject.Find("LevelGrid").GetComponent<LevelDatabase>();
        // Only levels that load with a dimension above 1 get a slot in the parallel arrays, and
        // counter tracks how many did.
        for (int level_id=1;level_id<max_levels;level_id++)
        {
            int dimension = 1;
            int number_of_arrivals = 0;
            // Placeholders that load_level overwrites through its ref parameters; a dimension
            // still at 1 afterwards causes the level to be skipped.
            int[,] grid = new int[1, 1];
            int[] arrivals = new int[1];
            string level_name = string.Empty;
            LevelDatabase.VICTORY_CONDITION victory = LevelDatabase.VICTORY_CONDITION.NOT_SET;
            string narrative = string.Empty;
            level_database.load_level(level_id, ref dimension,ref grid,ref number_of_arrivals, ref arrivals, ref victory, ref level_name, ref narrative);
            if (dimension > 1)
            {
                int total_damage = 0;
                float total_attack = 0f;
                int number_of_shields = 0;
                int number_of_enemies_and_bosses = 0;
                // count grid
                for (int y=0;y<dimension;y++)
                {
                    for (int x=0;x<dimension;x++)
                    {
                        // Negative cell values are skipped; any other value indexes the enemies
                        // prefab array.
                        if (grid[x,y]>=0)
                        {
                            // Each prefab is instantiated only to read its components and is
                            // destroyed right after.
                            GameObject t = Instantiate(level_database.enemies[grid[x, y]], this.transform);
                            GridObjectMovement mover = t.GetComponent<GridObjectMovement>();
                            GridObject stats = t.GetComponent<GridObject>();

                            if ((mover.this_is_boss) || (mover.this_is_enemy))
                            {
                                number_of_enemies_and_bosses++;
                                // Damage potential is health times footprint, and attack is power
                                // divided by counter. Example: HEALTH 3 on a 2x1 body gives 6, and
                                // ATTACK_POWER 4 with ATTACK_COUNTER 2 gives 2.
                                int tmpdmg = stats.HEALTH * mover.WIDTH * mover.HEIGHT;
                                float tmpatk = 0;
                                // A zero counter would divide by zero, so such enemies add no
                                // attack.
                                if (stats.ATTACK_COUNTER>0)
                                {
                                    tmpatk = (float) stats.ATTACK_POWER / (float) stats.ATTACK_COUNTER;
                                }
                                total_damage += tmpdmg;
                                total_attack += tmpatk;
                                if (stats.SHIELD) number_of_shields++;
                            }

                            Destroy(t);
                        }
                    }
                }
                // count arrivals
                for (int i=0;i<number_of_arrivals;i++)
                {
                    GameObject t = Instantiate(level_database.enemies[arrivals[i]], this.transform);
                    GridObjectMovement mover = t.GetComponent<GridObjectMovement>();
                    GridObject stats = t.GetComponent<GridObject>();

                    if ((mover.this_is_boss) || (mover.this_is_enemy))
                    {
                        number_of_enemies_and_bosses++;
                        int tmpdmg = stats.HEALTH * mover.WIDTH * mover.HEIGHT;
                        float tmpatk = 0;
                        // For arrivals, attack is scaled by attack rows, and shields are not
                        // counted here.
                        if ((stats.ATTACK_COUNTER>0)&&(stats.NUMBER_OF_ATTACK_ROWS>0))
                        {
                            int number_of_rows = stats.NUMBER_OF_ATTACK_ROWS;
                            // Rows are capped at the grid size, so 7 attack rows on a dimension-5
                            // grid count as 5.
                            if (number_of_rows>dimension)
                            {
                                number_of_rows = dimension;
                            }
                            tmpatk = (float) (stats.ATTACK_POWER*number_of_rows) / (float) stats.ATTACK_COUNTER;
                        }
                        
                        total_damage += tmpdmg;
                        total_attack += tmpatk;
                    }

                    Destroy(t);
                }


                {
                    // Example: total_attack 2, one shield and total_damage 6 give 2 + 13 + 3 = 18.
                    values[counter] = total_attack + number_of_shields * 13f + total_damage * 0.5f;
                    level_names[counter] = level_name;
                    victory_conditions[counter] = victory;
                    counter++;
                }
            }
        }

        // bubble sort
        for (int i=0;i<counter-1;i++)
        {
            for (int j=i+1;j<counter;j++)
            {
                if (values[i]<values[j])
                {
                    float tmp1 = values[i];
                    values[i] = values[j];
                    values[j] = tmp1;

                    string tmp2 = level_names[i];
                    level_names[i] = level_names[j];
                    level_names[j] = tmp2;

                    LevelDatabase.VICTORY_CONDITION tmp3 = victory_conditions[i];
                    victory_conditions[i] = victory_conditions[j];
                    victory_conditions[j] = tmp3;
                }
            }
        }

        for (int i=0;i<counter;i++)
        {
            Debug.Log("levelname=" + level_names[i] + "   value=" + values[i] + "  victory=" + victory_conditions[i]);
        }
    }

    private void create_stacks()
    {
        // All stacks are rebuilt from scratch: startdeck, discardpile, handfan0 to handfan7, the
        // numbered slots, then the two achieved stacks.
        CardManager.delete_stacks();
        CardManager.create_stack("startdeck");
        CardManager.create_stack("discardpile");

        int hand_max = 8;
        for (int i = 0; i < hand_max; i++)
        {
            CardManager.create_stack("handfan" + i);
        }

        // Slot stack names start at slot1, so with N slots from CardfanPicker they are slot1 to
        // slotN.
        for (int i=0;i < CardfanPicker.get_max_slots();i++)
        {
            CardManager.create_stack("slot" + (i+1));
        }

        // winning cards instantiater
        CardManager.create_stack("achieved_deck");
        CardManager.create_stack("achieved_slot");
    }

    /// <summary>
    /// Fills startdeck with a fixed twenty-card list for tutorial levels 1 to 5, shuffling only
    /// when the level is not 1 to 4.
    /// </summary>
    public void Instantiate_tutorial_deck(int level)
    {
        int deck_size = 20;
        int[] tutorial_cards = new int[deck_size];

        Debug.Log(level);


        // Each case fills all twenty entries; any other level leaves every entry at 0.
        switch(level)
        {
            case 1:
                tutorial_cards[0] = 15;
                tutorial_cards[1] = 15;
                tutorial_cards[2] = 17;
                tutorial_cards[3] = 15;
                tutorial_cards[4] = 17;
                tutorial_cards[5] = 17;
                // i takes 6, 8, ... 18, so indices 6 through 19 alternate 15 and 17.
                for (int i = 6; i < deck_size; i += 2)
                {
                    tutorial_cards[i + 0] = 15;
                    tutorial_cards[i + 1] = 17;
                }
                break;
            case 2:
                tutorial_cards[0] = 15;
                tutorial_cards[1] = 15;
                tutorial_cards[2] = 15;
                tutorial_cards[3] = 15;
                tutorial_cards[4] = 17;
                tutorial_cards[5] = 17;
                for (int i = 6; i < deck_size; i += 2)
                {
                    tutorial_cards[i + 0] = 15;
                    tutorial_cards[i + 1] = 17;
                }
                break;
            case 3:
                tutorial_cards[0] = 22;
                tutorial_cards[1] = 26;
                tutorial_cards[2] = 15;
                tutorial_cards[3] = 17;
                tutorial_cards[4] = 15;
                // i takes 5, 9 and 13, filling indices 5 through 16 in groups of four; indices 17
                // to 19 are set afterwards.
                for (int i = 5; i < 17; i += 4)
                {
                    tutorial_cards[i + 0] = 22;
                    tutorial_cards[i + 1] = 26;
                    tutorial_cards[i + 2] = 15;
                    tutorial_cards[i + 3] = 17;
                }
                tutorial_cards[17] = 22;
                tutorial_cards[18] = 26;
                tutorial_cards[19] = 26;
                break;
            case 4:
                tutorial_cards[0] = 1;
                tutorial_cards[1] = 1;
                tutorial_cards[2] = 5;
                tutorial_cards[3] = 5;
                tutorial_cards[4] = 7;
                tutorial_cards[5] = 12;
                tutorial_cards[6] = 1;
                tutorial_cards[7] = 7;
                tutorial_cards[8] = 12;
                // i takes 9 to 17 in steps of 2, filling indices 9 to 18; index 19 is set
                // separately.
                for (int i = 9; i < 19; i += 2)
                {
                    tutorial_cards[i + 0] = 1;
                    tutorial_cards[i + 1] = 7;
                }
                tutorial_cards[19] = 1;
                break;
            case 5:
                tutorial_cards[0] = 26;
                tutorial_cards[1] = 26;
                tutorial_cards[2] = 22;
                tutorial_cards[3] = 22;
                tutorial_cards[4] = 12;
                tutorial_cards[5] = 12;
                tutorial_cards[6] = 12;
                tutorial_cards[7] = 1;
                tutorial_cards[8] = 1;
                tutorial_cards[9] = 1;
                tutorial_cards[10] = 7;
                tutorial_cards[11] = 5;
                tutorial_cards[12] = 5;
                tutorial_cards[13] = 5;
                tutorial_cards[14] = 2;
                tutorial_cards[15] = 2;
                tutorial_cards[16] = 7;
                tutorial_cards[17] = 13;
                tutorial_cards[18] = 13;
                tutorial_cards[19] = 13;
                break;
        }

        // shuffle if not first tutorials.
        if (level==1 || level==2 || level==3 || level==4)
        {
            // don't shuffle
        } else
        {
            // shuffle deck
            for (int i = 0; i < deck_size; i++)
            {
                // Each position swaps with a random position anywhere in the deck; the integer
                // Random.Range excludes its maximum, so i2 is 0 to 19.
                int i1 = i;
                int i2 = Random.Range(0, deck_size);
                int tmp = tutorial_cards[i1];
                tutorial_cards[i1] = tutorial_cards[i2];
                tutorial_cards[i2] = tmp;
            }
        }

        // instantiate tutorial cards
        for (int i = 0; i < deck_size; i++)
        {
            // Cards are added to startdeck in array order, so an unshuffled tutorial list keeps
            // its scripted sequence.
            int card_value = tutorial_cards[i];
            GameObject tmpcard = Instantiate(card_prefab, this.transform);
            CardInterface card = tmpcard.GetComponent<CardInterface>();
            card.visualize(card_value, true);
            card.move("3d_startdeck", 1, 0, 0);
            CardManager.set_card_on_top_of_stack(card);
            card.set_stack("startdeck");
        }
    }


    /// <summary>
    /// Builds the normal twenty-card startdeck from the player's stored deck, shuffles it, and
    /// instantiates the cards in the same way as the tutorial path.
    /// </summary>
    public void instantiate_deck()
    {
        int deck_size = 20;
        int[] start_deck = new int[deck_size];
        // get starting deck from player
        if (playerInfo != null)
        {
            for (int i=0;i<deck_size;i++)
            {
                // The first argument is 0 for every entry; i selects the card position.
                start_deck[i] = CloudVariables.get_deck(0, i);
            }
        } else
        {
            for (int i=0;i<deck_size;i++)
            {
                // Without PlayerInfo, the deck is the twenty consecutive values 15 to 34.
                start_deck[i] = 15 + i;
            }
        }

        // shuffle deck
        for (int i = 0; i < deck_size; i++)
        {
            int i1 = i;
            // Same swap-with-any-position shuffle as the tutorial path.
            int i2 = Random.Range(0, deck_size);
            int tmp = start_deck[i1];
            start_deck[i1] = start_deck[i2];
            start_deck[i2] = tmp;
        }

        for (int i = 0; i < deck_size; i++)
        {
            int card_value = start_deck[i];
            GameObject tmpcard = Instantiate(card_prefab, this.transform);
            CardInterface card = tmpcard.GetComponent<CardInterface>();
            card.visualize(card_value, true);
            card.move("3d_startdeck", 1, 0, 0);
            CardManager.set_card_on_top_of_stack(card);
            card.set_stack("startdeck");
        }
    }

    public void instantiate_achieved_cards(int[] new_cards)
    {
        // An empty array spawns nothing and only hides the gained-cards text.
        number_of_winslots = new_cards.Length;

        if (number_of_winslots > 0)
        {
            winslot0 = GameObject.Find("3d_achieved_slot0").transform;
            winslot1 = GameObject.Find("3d_achieved_slot1").transform;
            winslot = GameObject.Find("3d_achieved_slot").transform;
            // Example: both end slots at y 2 and the middle slot at y 1 give a height of 1.
            winslot_height = (winslot0.position.y + winslot1.position.y) * 0.5f - winslot.position.y;

            for (int i = 0; i < number_of_winslots; i++)
            {
                // create card
                GameObject tmpcard = Instantiate(card_prefab, this.transform);
                CardInterface card = tmpcard.GetComponent<CardInterface>();
                card.visualize(new_cards[i], true);
                card.move("3d_achieved_deck", 1, 0, 0);
                card.set_stack("achieved_deck");
                // Each later card gets a lower layer value: -500, -501, and so on.
                card.set_layer_in_front_of_ui(-500-i);
            }
            // The timer restarts here, so the 0.2 second delay and the button easing count from
            // the spawn.
            achieved_cards_timer = 0f;
            achieved_text_scale = GameObject.Find("VictoryPanelGainedText").transform.localScale;
        }
        else
        {
            GameObject tx = GameObject.Find("VictoryPanelGainedText");
            // Zero alpha hides the text without deactivating it.
            tx.GetComponent<UnityEngine.UI.Text>().color = new Color(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Sets the fade overlay to 0.7 opacity on every call and advances the timer. Once, after 0.2
    /// seconds, it sends the achieved cards to arc targets; on every call it positions the button
    /// and text from the eased timer.
    /// </summary>
    public void update_achieved_cards_movement()
    {
        FadeInRectangle fir = GameObject.FindObjectOfType<FadeInRectangle>();
        fir.set_opacity(0.7f);
        achieved_cards_timer += Time.deltaTime;

        if (number_of_winslots>0)
        {
            if (achieved_cards_moved==false && achieved_cards_timer>0.2f)
            {
                // create winslot positions
                for (int i = 0; i < number_of_winslots; i++)
                {
                    // One empty object under this one is the target slot.
                    GameObject tmpwinslot = new GameObject();
                    // The empty target object stays in the scene under this one, and its name is
                    // what card.move receives.
                    tmpwinslot.transform.SetParent(this.transform);
                    Transform win = tmpwinslot.transform;
                    float relative = 0.5f;
                    if (number_of_winslots > 1)
                    {
                        // Targets are spaced evenly from 0 to 1: three cards give 0, 0.5 and 1,
                        // and a single card sits at 0.5.
                        relative = (float)i / (float)(number_of_winslots - 1);
                    }

                    // The straight line between the end slots is pulled down by winslot_height
                    // times a sine bump, so the middle card lands at the middle slot's height and
                    // the ends stay at the end slots.
                    win.position = winslot0.position + (winslot1.position - winslot0.position) * relative 
                        + new Vector3(0, -winslot_height*Mathf.Sin(relative*3.14f), 0);
                    win.name = "WINSLOT_" + i;
                    win.localScale = winslot.localScale;
                    Quaternion tmpq1 = winslot0.rotation;
                    Vector3 rot1 = tmpq1.eulerAngles;
                    Quaternion tmpq2 = winslot1.rotation;
                    Vector3 rot2 = tmpq2.eulerAngles;
                    // Euler z comes back in 0 to 360; wrapping the far end turns 350 into -10, so
                    // blending from 10 passes through 0 rather than 180.
                    if (rot2.z > 180) rot2.z -= 360;

                    win.rotation = Quaternion.Euler(rot1 + (rot2 - rot1)*relative);

                    CardInterface card = CardManager.get_card_in_stack("achieved_deck");
                    // Each card is delayed 0.3 seconds more than the one before, so they leave the
                    // deck one after another.
                    card.move(win.name, 2, 0.7f, i*0.3f);
                    card.set_stack("achieved_slot");

                }
                achieved_cards_moved = true;
            }
            
            // Half the timer clamped at 1 gives a two-second ramp, and the cosine curve eases it.
            // At 1 second the ramp is 0.5 and the eased value is 0.5.
            float btnanim = achieved_cards_timer * 0.5f;
            if (btnanim>1f) { btnanim = 1f; }
            btnanim = (-Mathf.Cos(btnanim * 3.14159f) + 1) * 0.5f;

            Vector3 btnpos0 = GameObject.Find("VictoryPanelButtonPosition0").transform.position;
            Vector3 btnpos1 = GameObject.Find("VictoryPanelButtonPosition1").transform.position;
            GameObject button = GameObject.Find("VictoryPanelButton");
            // The button blends from position 0 to position 1 as the eased value goes from 0 to 1.
            button.transform.position = btnanim * btnpos1 + (1f - btnanim) * btnpos0;
            GameObject taytext = GameObject.Find("VictoryPanelGainedText");
            // The text shrinks from 1.5 times its captured scale to 1 times while fading in from
            // transparent to opaque white.
            taytext.transform.localScale = achieved_text_scale * ((1f - btnanim) * 0.5f + 1f);
            taytext.GetComponent<UnityEngine.UI.Text>().color = new Color(1, 1, 1, btnanim);
        }
    }
}
