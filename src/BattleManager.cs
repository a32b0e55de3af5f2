/*
 * Runs a turn-based card battle as a frame-driven state machine. Each Update advances the
 * per-state timers and dispatches on battle_state, and each handler moves on by calling
 * set_battle_state. While cards sit in the slots, UpdateCombo replays their step and attack
 * patterns from the player's start cell onto five grids (attack count, slot phase, step, current
 * position, lifesteal). These grids share a y offset of +1, so row -1, the start row below the
 * level, also fits. Execute later reads the grids to damage enemies and heal the player, then
 * clears them. Victory, loss and level exit record progress and choose the next scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Fetched from GameManager in Start; when null, the victory step only logs an error and shows
    /// no rewards.
    /// </summary>
    private TutorialCardRewardScript tutorialRewards;
    private GooglePlayServicesManager playServices;
    [SerializeField]
    private GameObject goldPile;
    [SerializeField]
    private Text goldText;

    private PlaySound playSound;
    /*
	 *  state
	 */
    private int cards_in_slot;
    /// <summary>
    /// Number of card slots, read from CardfanPicker in Start; it sizes slotted_cards and bounds
    /// every loop over the "slot1".."slotN" stacks.
    /// </summary>
    private int MAX_SLOTS;

    private bool movement;
    private bool attack;
    /// <summary>
    /// Per-cell combo grids stored at [x, y + 1]; read and write them only through the get_/set_
    /// helpers, which bounds-check and apply the shift.
    /// </summary>
    private int [,] grid_attacks;
    private bool [,] grid_step;
    private bool[,] grid_currentposition;
	private bool[,] grid_lifesteal;
    /// <summary>
    /// Slot index of the last card whose attack landed on the cell; Execute turns it into a damage
    /// delay of phase * 0.3 seconds.
    /// </summary>
    private int[,] grid_phase;

    private int MAX_MANA;
    private int current_max_mana;
    /// <summary>
    /// Rebuilt from MAX_MANA plus the chakra of each slotted card, and promoted to current_max_mana
    /// at the next draw.
    /// </summary>
    private int current_max_mana_in_next_turn;
    private int mana_used_on_cards;
    /// <summary>
    /// Sum of absolute rotations of the slotted cards; it costs the triangular number r(r+1)/2 in
    /// extra mana, so 3 rotations add 6.
    /// </summary>
    private int cardslot_rotations;

    /// <summary>
    /// Player cell while the combo is replayed; clear_grid_and_indicator_list resets it to the
    /// centre column and row -1, which overwrites these initial values during Start.
    /// </summary>
    private int characterPosX = 4;
    private int characterPosY = -1;

    private int cardsToDrawEachTurn = 2;
    private int cardsToDrawAtStart = 6;

    private int posXchange;
    private int posYchange;

    private bool executing;
    private LevelGridManager level;

    public GameObject attackIndicatorPrefab;
    public GameObject movementIndicatorPrefab;
    public GameObject blockIndicatorPrefab;
    public GameObject playerPositionIndicatorPrefab;
    /// <summary>
    /// Every indicator spawned for the current combo preview; all are destroyed and the list
    /// emptied on each grid clear.
    /// </summary>
    public List<GameObject> indicatorList;


    public GameObject attackAnimationPrefab;
    public GameObject splatterAnimationPrefab;

    private SlotHandler slotHandler;
    public GameObject eyesAnimationPrefab;
    public GameObject swordAnimationPrefab;

    
    /// <summary>
    /// Level index used when PlayerInfo is absent or reports -1 for level or stage.
    /// </summary>
    public int LEVEL_FOR_TESTING;

    private TextMesh battlestate_temp_textmesh;
    private PlayerInfo playerInfo;
    private PlayerScript player;
    private ManaBarVisualizer manabar;

    /// <summary>
    /// Last cell that got a movement indicator, so a step that leaves the player in place (blocked
    /// or clamped) does not stack a duplicate.
    /// </summary>
    int last_step_visualized_x = -1;
    int last_step_visualized_y = -1;
    private CardInterface[] slotted_cards;

    private FungusControlScript fungusControl;
    public GameObject VictoryPanel;
    public GameObject LosePanel;
    private LoadingScreen loadingScreen;
    /// <summary>
    /// Cards still to draw: cardsToDrawAtStart for the first draw, then cardsToDrawEachTurn plus
    /// DRAW-keyword bonuses and turn-skip extras.
    /// </summary>
    private int cardsToDraw;
    
    /// <summary>
    /// Debug label for a state index, shown in the optional on-screen state text; index 10 reads
    /// "STATE_ANIMATION" for STATE_VICTORYANIMATION, and an index outside 0..11 throws.
    /// </summary>
    public string get_battlestate_name(int index) {
        string[] battlestate_names = { 
            "STATE_DRAW",
            "STATE_CHOOSING_CARDS",
            "STATE_MOVING_TO_DISCARDPILE",
            "STATE_PLAYER_STARTS_ATTACK",
            "STATE_PLAYER_ATTACKING",
            "STATE_ENEMIES_DIE",
            "STATE_ENEMIES_START_ATTACK",
            "STATE_ENEMIES_ATTACKING",
            "STATE_ENEMIES_COLLAPSE",
            "STATE_RESHUFFLE",
            "STATE_ANIMATION",
            "STATE_VICTORY"
            };
        return battlestate_names[index];
    }

    /// <summary>
    /// set_battle_state rejects any index outside 0..BATTLE_STATES-1, so this must match the count
    /// of state constants below.
    /// </summary>
    private const int BATTLE_STATES = 12;
    int battle_state;
    /// <summary>
    /// Seconds and Update calls since the last state change; handlers use frames == 1 for one-shot
    /// work and the timer for delays.
    /// </summary>
    float battle_state_timer;
    int battle_state_frames;

    public int get_battle_state() {
        return battle_state;
    }

    /// <summary>
    /// Restarts the timers only when index is already the current state; for any other index it
    /// does nothing and never changes the state.
    /// </summary>
    public void stay_in_battle_state(int index) {
        if (index == battle_state) {
            battle_state_timer = 0.0f;
            battle_state_frames = 0;
        }
    }

    /// <summary>
    /// Invalid indexes are logged and ignored, keeping the old state and timers. Frames restart at
    /// 0, so the next Update hands the handler frames == 1.
    /// </summary>
    public void set_battle_state(int index) {
        if (index < 0 || index >= BATTLE_STATES) {
            Debug.Log("set_battle_state(): ERROR! invalid battle state="+index);
            return;
        }
        battle_state = index;
        battle_state_timer = 0.0f;
        battle_state_frames = 0;
    }

    public const int STATE_DRAW = 0;
    public const int STATE_CHOOSING_CARDS = 1;
    public const int STATE_MOVING_TO_DISCARDPILE = 2;
    public const int STATE_PLAYER_STARTS_ATTACK = 3;
    public const int STATE_PLAYER_ATTACKING = 4;
    public const int STATE_ENEMIES_DIE = 5;
    public const int STATE_ENEMIES_START_ATTACK = 6;
    public const int STATE_ENEMIES_ATTACKING = 7;
    public const int STATE_ENEMIES_COLLAPSE = 8;
    public const int STATE_RESHUFFLE = 9;
    public const int STATE_VICTORYANIMATION = 10;
    public const int STATE_VICTORY = 11;

    /// <summary>
    /// Aliases for outside callers; ENEMY_INCOMING_ATTACK maps to STATE_PLAYER_STARTS_ATTACK, not
    /// to an enemy state.
    /// </summary>
    public static class BATTLE_STATE {
        public const int PLAYER_ATTACKING = STATE_PLAYER_ATTACKING;
        public const int ENEMY_DYING_STARTED = STATE_ENEMIES_DIE;
        public const int ENEMY_INCOMING_ATTACK = STATE_PLAYER_STARTS_ATTACK;
    }

    /// <summary>
    /// Called before the dispatch in Update, so the first handler call after a state change sees
    /// battle_state_frames == 1 and one frame of elapsed time.
    /// </summary>
    void update_battle_state_timers()
    {
        battle_state_frames++;
        battle_state_timer += CustomTime.deltaTime;

        if (battlestate_temp_textmesh != null) {
            battlestate_temp_textmesh.text = get_battlestate_name(get_battle_state()) + " timer=" + battle_state_timer;
        }
    }

    /// <summary>
    /// Combo flags set by UpdateCombo and cleared with the grids; the step and attack flags decide
    /// whether the player animates an attack or the turn goes straight to enemy deaths.
    /// </summary>
    private bool cards_selected_on_this_combo = false;
    private bool step_happened_on_this_combo = false;
    private bool attack_happened_on_this_combo = false;

	// Use this for initialization
	void Start ()
    {
        // The time coefficient starts at 1 here; the victory and loss paths set it to 0.
        CustomTime.set_coefficient(1, "BattleManager Start");
        playServices = GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>();

        GameObject gameManager = GameObject.Find("GameManager");
        Debug.Log("battlemanager: gamemanager's tag=" + gameManager.tag);
        tutorialRewards = gameManager.GetComponent<TutorialCardRewardScript>();
        cardsToDraw = cardsToDrawAtStart;
        int levelToLoad = LEVEL_FOR_TESTING;
		
        if (gameManager != null) playerInfo = gameManager.GetComponent<PlayerInfo>();
        if (playerInfo)
        {
            Debug.Log("BattleManager: playerInfo=" + playerInfo.gameObject.GetComponent<ManagerScript>().NAME + "   level=" + playerInfo.getCurrentLevel() + " stage=" + playerInfo.getCurrentStage());
            if (playerInfo.getCurrentLevel() != -1 && playerInfo.getCurrentStage() != -1)
            {
                // Levels are numbered 20 per stage, so level 3 of stage 2 loads level 43; if
                // either value is -1, LEVEL_FOR_TESTING is kept.
                levelToLoad = playerInfo.getCurrentLevel() + 20 * playerInfo.getCurrentStage();
            }     
            loadingScreen = gameManager.GetComponent<LoadingScreen>();
            loadingScreen.preloadLoadingScreen();
        }
        fungusControl = FindObjectOfType<FungusControlScript>();
        // The Fungus block name comes from the resolved level, e.g. "Tutorial43.2".
        fungusControl.ExecuteBlock("Tutorial" + levelToLoad.ToString() + ".2");
        level = GameObject.Find("LevelGrid").GetComponent<LevelGridManager>();
        level.instantiate_level(levelToLoad);
        if (gameManager != null) playSound = gameManager.GetComponent<PlaySound>();
        playSound.playBackgroundMusic(1);

		MAX_MANA = 10;
		
		current_max_mana =MAX_MANA;
		current_max_mana_in_next_turn = MAX_MANA;

		// Slot count has to be known before slotted_cards is allocated and before any slot loop
		// runs.
		MAX_SLOTS = CardfanPicker.get_max_slots();
		slotted_cards = new CardInterface[MAX_SLOTS];

		Debug.Log("battlemanager: MAX_SLOTS=" + MAX_SLOTS);

		player = GameObject.Find ("Player").GetComponent<PlayerScript> ();
		manabar = GameObject.Find ("ManaBarBackground").GetComponent<ManaBarVisualizer> ();
		GameObject battlestatetext_temp = GameObject.Find ("battlestatetext_temp");
		if (battlestatetext_temp != null) {
			battlestate_temp_textmesh = GameObject.Find ("battlestatetext_temp").GetComponent<TextMesh> ();
		}
		


		// One extra row stores y = -1 at index 0. The grids must be created after
		// instantiate_level so get_level_size is valid, and before clear_grid_and_indicator_list
		// writes into them.
		grid_attacks = new int[level.get_level_size(),level.get_level_size()+1];
		grid_step = new bool[level.get_level_size(),level.get_level_size()+1];
		grid_currentposition = new bool[level.get_level_size(),level.get_level_size()+1];
		grid_lifesteal = new bool[level.get_level_size(),level.get_level_size()+1];
		grid_phase = new int[level.get_level_size(),level.get_level_size()+1];
		clear_grid_and_indicator_list ();
	}

	// Update is called once per frame
	void Update () {

		// Timers advance first so each handler's first call after a state change sees frames == 1.
		update_battle_state_timers ();

		switch (battle_state) {
			case STATE_DRAW:
				battlestate_draw ();
				break;
			case STATE_CHOOSING_CARDS:
				battlestate_choosing_cards ();
				break;
			case STATE_MOVING_TO_DISCARDPILE:
				battlestate_moving_to_discardpile ();
				break;
			case STATE_PLAYER_STARTS_ATTACK:
				battlestate_player_starts_attack ();
				break;
			case STATE_PLAYER_ATTACKING:
				battlestate_player_attacking ();
				break;
			case STATE_ENEMIES_DIE:
				battlestate_enemies_die ();
				break;
			case STATE_ENEMIES_START_ATTACK:
				battlestate_enemies_start_attack ();
				break;
			case STATE_ENEMIES_ATTACKING:
				battlestate_enemies_attacking ();
				break;
			case STATE_ENEMIES_COLLAPSE:
				battlestate_enemies_collapse ();
				break;
			case STATE_RESHUFFLE:
				battlestate_reshuffle ();
				break;
			case STATE_VICTORYANIMATION:
				battlestate_victoryanimation ();
				break;
			case STATE_VICTORY:
				battlestate_victory ();
				break;
		}
	} // update

	/// <summary>
	/// Runs for one frame per turn: it resets slot-derived costs and block, promotes next turn's
	/// max mana and draws cards. The manabar briefly gets the previous max before the swap;
	/// battlestate_choosing_cards repaints it every frame after that.
	/// </summary>
	void battlestate_draw() {
		mana_used_on_cards = 0;
		cardslot_rotations = 0;

		manabar.set_mana (current_max_mana);
		current_max_mana = current_max_mana_in_next_turn;

		manabar.set_mana_used(mana_used_on_cards + cardslot_rotations * (cardslot_rotations + 1) / 2);
		player.set_block (0);
		draw_cards ();
		cards_in_slot = 0;
        // draw_cards switches to STATE_RESHUFFLE when the deck runs out; that choice must survive,
        // so the move to choosing happens only otherwise.
        if (battle_state != STATE_RESHUFFLE)
        {
            set_battle_state(STATE_CHOOSING_CARDS);
        }
        // Set after draw_cards, so the current draw still uses the old count (cardsToDrawAtStart
        // on the first turn).
        cardsToDraw = cardsToDrawEachTurn;
	}

	/// <summary>
	/// Recomputes slot totals only when CardManager flags card movement, then clears the flag; the
	/// manabar is repainted every frame regardless.
	/// </summary>
	void battlestate_choosing_cards() {
		if (CardManager.card_movement_happened) {
			mana_used_on_cards = 0;
			cardslot_rotations = 0;

			// Rebuilt from scratch on each movement: base mana plus the chakra of each slotted
			// card found below.
			current_max_mana_in_next_turn = MAX_MANA;
			player.set_block (0);

			cards_in_slot = 0;
            cardsToDraw = cardsToDrawEachTurn;
			// Example: cards costing 2 and 3, rotated 1 and -2, give 3 rotations and a mana use of
			// 5 + 3*4/2 = 11.
			for (int i = 0; i < MAX_SLOTS; i++) {
				CardInterface c = CardManager.get_card_in_stack ("slot" + (i + 1));
				if (c == null) {
					slotted_cards [i] = null;
				} else {
					slotted_cards [i] = c;
                    if (c.get_keyword(CardDatabase.keyword.DRAW))
                    {
                        cardsToDraw += c.get_draw_amout();
                    }
                    cards_in_slot++;
					mana_used_on_cards += c.get_manacost ();
					cardslot_rotations += Mathf.Abs ((int)c.get_rotated ());
					player.add_block_for_player (c.get_block_amount ());
					current_max_mana_in_next_turn += c.get_chakra_amount ();
				}
			}
			CardManager.card_movement_happened = false;
			// UpdateCombo reads slotted_cards, so it must follow the slot scan above.
			UpdateCombo ();

            // Eight hand positions "handfan0".."handfan7"; each SYNERGY card in hand gets a
            // discount equal to the number of slotted cards.
            for (int i = 0; i < 8; i++)
            {
                if (CardManager.get_number_of_cards_in_stack("handfan" + i) == 1)
                {
                    CardInterface c_in_hand_at_slot_i = CardManager.get_card_in_stack("handfan" + i);
                    if (c_in_hand_at_slot_i.get_keyword(CardDatabase.keyword.SYNERGY))
                    {
                        c_in_hand_at_slot_i.set_synergy_discount(cards_in_slot);
                    }
                }
            }
            // Damage preview counts only attacking enemies standing on cells the current combo
            // does not hit.
            player.set_incoming_damage(calculate_total_hurt_amount());
        }

    

		manabar.set_mana (current_max_mana);
		manabar.set_mana_used(mana_used_on_cards + cardslot_rotations * (cardslot_rotations + 1) / 2);
	}

	/// <summary>
	/// On frame 1 it discards the slotted cards, then either starts the player's attack animation
	/// or, when the combo has no step or attack, jumps straight to enemy deaths. Every frame it
	/// also clears synergy discounts on objects tagged "card_new".
	/// </summary>
	void battlestate_moving_to_discardpile() {
		if (battle_state_frames == 1) {
            throw_slotted_cards_to_discardpile();
            if (step_happened_on_this_combo || attack_happened_on_this_combo)
            {
                player.start_attack();
            }
            else
            {
                set_battle_state(STATE_ENEMIES_DIE);
            }
		}
        GameObject[] x = GameObject.FindGameObjectsWithTag("card_new");
        foreach (var card in x)
        {
            card.GetComponent<CardInterface>().set_synergy_discount(0);
        }
	}

	/// <summary>
	/// Pass-through state that lasts a single frame.
	/// </summary>
	void battlestate_player_starts_attack() {
        set_battle_state(STATE_PLAYER_ATTACKING);
	}

	/// <summary>
	/// No per-frame work; this state ends only when set_battle_state is called from outside this
	/// method.
	/// </summary>
	void battlestate_player_attacking() {
	}

	/// <summary>
	/// Execute runs once on frame 1; after 0.5 s the state moves to the collapse pause, which waits
	/// 1.5 s more before enemies attack.
	/// </summary>
	void battlestate_enemies_die() {
		if (battle_state_frames == 1) {
			Execute ();
		}
		if (battle_state_timer > 0.5f) {
			set_battle_state (STATE_ENEMIES_COLLAPSE);
		}
	}

	void battlestate_enemies_collapse() {
		if (battle_state_timer > 1.5f) {
			set_battle_state (STATE_ENEMIES_START_ATTACK);
		}
	}

	/// <summary>
	/// Single-frame state that schedules every enemy attack as a delay. Example: three ATTACK_STYLE
	/// 1 attackers start at 0, 0.2 and 0.4 s, the timer reaches 0.6, and the 0.5 s wait puts the
	/// first style 2 attacker at 1.1 s. Scheduling is skipped once the victory panel shows, but the
	/// state still advances.
	/// </summary>
	void battlestate_enemies_start_attack() {
		if (!VictoryPanel.activeInHierarchy) {
			float timer = 0.0f;

			for (int type = 1; type <= 2; type++) {
				for (int y = 0; y < level.get_level_size(); y++) {
					for (int x = 0; x < level.get_level_size(); x++) {
						GameObject go = level.get_grid_object (x, y);
						if (go != null) {
							GridObject g = go.GetComponent<GridObject> ();

							if (g != null && g.will_attack_on_this_turn () && g.ATTACK_STYLE == type) {
								g.attack (timer);
								timer += 0.2f;
							}
						}
					}
				}
				timer += 0.5f; // wait
			} // loop both attack styles

		}
		set_battle_state (STATE_ENEMIES_ATTACKING);
	}

	/// <summary>
	/// Before 0.3 s have passed, the incoming-damage display is set to 0 every frame; after that it
	/// sums attackers, updates attack counters and returns to STATE_DRAW.
	/// </summary>
	void battlestate_enemies_attacking() {
		int enemies_total_attack = 0;
		bool attackkeyword_happened = false;
		if (battle_state_timer > 0.3f) {
			if (!VictoryPanel.activeInHierarchy) {
				for (int y = 0; y < level.get_level_size (); y++) {
					for (int x = 0; x < level.get_level_size (); x++) {
						GameObject go = level.get_grid_object (x, y);
						if (go != null) {
							GridObject g = go.GetComponent<GridObject> ();
							GridObjectMovement g_move = go.GetComponent<GridObjectMovement> ();
							// An object is counted only at the cell equal to its own position, so
							// an object reached through other cells is counted once.
							if (g != null && (x == g_move.get_x () && y == g_move.get_y ())) {
								if (g.update_attack_counter ()) {
									attackkeyword_happened = true;
								}
								if (g.will_attack_on_this_turn ()) {
									enemies_total_attack += g.ATTACK_POWER;
								}
							}
						}
					}
				}
			}
			if (attackkeyword_happened) {
				// Sound 28 plays once if any object's attack counter returned true.
				playSound.playOnce(28);
			}
			set_battle_state (STATE_DRAW);
		}
		player.set_incoming_damage (enemies_total_attack);
	}

	/// <summary>
	/// Each frame this state runs, it sends whatever is still in the discard pile back to
	/// "startdeck" with a randomized scramble/mirror state and 0.2 s staggered moves; after 1 s it
	/// returns to STATE_DRAW to fill the hand.
	/// </summary>
	void battlestate_reshuffle() {
		int amount_of_cards_in_discardpile = CardManager.get_number_of_cards_in_stack ("discardpile");
		int index = 0;
		for (int i = 0; i < amount_of_cards_in_discardpile; i++) {
			CardInterface c = CardManager.get_card_in_stack ("discardpile");
			if (c != null) {
				c.randomize_scrable_and_mirror_state ();
				c.visualize (c.get_card_type (), true);
				c.move ("3d_startdeck", 4, 0.6f, 0.1f + index * 0.2f);
				c.set_stack ("startdeck");
				index++;
			}
		}
		if (battle_state_timer > 1.0f) {
			set_battle_state (STATE_DRAW);
		}
	}

	/// <summary>
	/// Waits 2 s of state time, freezes CustomTime, settles the win and then moves to STATE_VICTORY
	/// so this runs only once.
	/// </summary>
	void battlestate_victoryanimation() {
		if (battle_state_timer > 2) {
			
			int stars = 1;

			CustomTime.set_coefficient (0, "BattleManager Victory");

            // Grants 25 gold only on a stage above 0 and only on a first clear (current level
            // above levels passed); otherwise the gold pile is hidden.
            if (playerInfo.getCurrentStage() > 0)
            {
                if (playerInfo.getCurrentLevel() > CloudVariables.get_levels_passed(playerInfo.getCurrentStage()))
                {
                    int gold = 25;
                    CloudVariables.set_value(CloudVariables.GOLD, CloudVariables.get_value(CloudVariables.GOLD) + gold);
                    GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gold", gold, "Currency", "BeatLevel");
                    goldText.text = "+" + gold.ToString();
                }
                else
                {
                    goldPile.SetActive(false);
                }
            }
            else
            {
                goldPile.SetActive(false);
            }

            // This and the other first-clear checks below all run before LevelBeat is called at
            // the end.
            if (playerInfo.getCurrentLevel() > CloudVariables.get_levels_passed(playerInfo.getCurrentStage())) {
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Stage" + playerInfo.getCurrentStage().ToString(), "Level" + playerInfo.getCurrentLevel().ToString(), stars);
            }


			// Without tutorialRewards the victory panel is not activated and no cards are shown,
			// but LevelBeat still runs.
			if (tutorialRewards != null)
            {
                Debug.Log("xxx1xxx: palkinnot. playerInfo.getCurrentLevel()=" + playerInfo.getCurrentLevel() + "  playerInfo.getCurrentStage()=" + playerInfo.getCurrentStage());
                Debug.Log("xxx2xxx: palkinnot. CloudVariables.get_levels_passed(playerInfo.getCurrentStage())=" + CloudVariables.get_levels_passed(playerInfo.getCurrentStage()));
                // Clears earlier rewards, then adds this level's rewards only on a first clear.
                tutorialRewards.clearNewCards();
                if (playerInfo.getCurrentLevel() > CloudVariables.get_levels_passed(playerInfo.getCurrentStage()))
                {
                    Debug.Log("xxx3xxx: palkinnot. : voidaan siirtyä palkintoihin!");
                    tutorialRewards.addTutorialLevelRewards(playerInfo.getCurrentLevel(), playerInfo.getCurrentStage());
                }

                VictoryPanel.SetActive(true);

                int[] newCards = tutorialRewards.getNewCards();
                Debug.Log("VOITTO!!!!! SAATIIN " + newCards.Length + " KORTTIA:");
                for (int i = 0; i < newCards.Length; i++)
                {
                    Debug.Log(" ----> KORTTI:" + newCards[i]);
                }

                FindObjectOfType<CardInstantiater>().instantiate_achieved_cards(newCards);
            }
            else
            {
                Debug.Log("battlemanager: ERROR! there is no tutorialRewards");
            }

            LevelUnlocker.LevelBeat(playerInfo.getCurrentStage() ,playerInfo.getCurrentLevel(), stars);
            set_battle_state (STATE_VICTORY);
		}
	}

	/// <summary>
	/// Runs every frame after the win to animate the awarded cards.
	/// </summary>
	void battlestate_victory() {
		FindObjectOfType<CardInstantiater> ().update_achieved_cards_movement ();
	}

    /// <summary>
    /// Adds one card to the next draw; the reset in battlestate_choosing_cards on any card movement
    /// overwrites it.
    /// </summary>
    public void add_card_because_turn_skip() {
        cardsToDraw++;
    }

    /// <summary>
    /// Sums ATTACK_POWER of objects that will attack on this turn and whose cell has no attack from
    /// the combo; it has no position check, unlike battlestate_enemies_attacking.
    /// </summary>
    int calculate_total_hurt_amount()
    {
        int hurt = 0;
        for (int y = 0; y < level.get_level_size(); y++)
        {
            for (int x = 0; x < level.get_level_size(); x++)
            {
                if (get_grid_attacks(x, y) == 0)
                {
                    GameObject go = level.get_grid_object(x, y);
                    if (go != null)
                    {
                        GridObject g = go.GetComponent<GridObject>();
                        if (g != null && g.will_attack_on_this_turn())
                        {
                            hurt += g.ATTACK_POWER;
                        }
                    }
                }
            }
        }
        return hurt;
    }


	/***
	 * /\/\/\/\/\/\ For manabar
	 */ 

	public int get_mana() {
		return current_max_mana;
	}

	/// <summary>
	/// Same cost the manabar shows: card costs plus the triangular rotation cost.
	/// </summary>
	public int get_mana_used() {
		return mana_used_on_cards + cardslot_rotations*(cardslot_rotations+1)/2;
	}

    public int get_cardslot_rotations() {
        return cardslot_rotations;
    }

	/// <summary>
	/// Fills each empty hand position 0..7 from "startdeck" while cardsToDraw stays positive,
	/// delaying each drawn card 0.2 s more than the previous one. Occupied positions use no draws,
	/// so a full hand draws nothing. An empty deck afterwards triggers a reshuffle, even if the
	/// hand was filled.
	/// </summary>
	void draw_cards() {
		int number_of_cards_drawn = 0;
		for (int i = 0; i < 8; i++) {
			if (CardManager.get_number_of_cards_in_stack ("handfan" + i) == 0) {
				CardInterface c = CardManager.get_card_in_stack ("startdeck");
				if (c != null&&cardsToDraw>0) {
					c.move ("3d_cardfan_" + i, 3, 0.6f, 0.2f+number_of_cards_drawn*0.2f);
					c.set_stack ("handfan" + i);
					c.gameObject.GetComponent<CardVisualizer>().set_follow_target(GameObject.Find("3d_cardfan_" + i).transform);
					CardManager.set_card_on_top_of_stack (c);
					number_of_cards_drawn++;
					cardsToDraw--;
				}
			}
		}
		if (CardManager.get_number_of_cards_in_stack ("startdeck") == 0) {
            set_battle_state(STATE_RESHUFFLE);
		}
	}

	/// <summary>
	/// Slot names are 1-based; the card from slot i moves after (i-1)*0.2 s, and CardfanPicker then
	/// clears its slots.
	/// </summary>
	void throw_slotted_cards_to_discardpile() {
		Debug.Log ("BATTLEMANAGER throw_slotted_cards_to_discardpile()");
		for (int i = 1; i <= MAX_SLOTS; i++) {
			CardInterface c = CardManager.get_card_in_stack ("slot" + i);
			if (c != null) {
				c.move ("3d_discardpile", 2, 1.0f, (i - 1) * 0.2f);
				c.set_stack ("discardpile");
				CardManager.set_card_on_top_of_stack (c);
			}
		}

		GameObject.Find ("Card Camera").GetComponent <CardfanPicker>().clear_slots ();
	}

	/// <summary>
	/// Switches music and enters the victory animation state, where rewards are settled after 2 s.
	/// </summary>
	public void playerWin(){
		player.win ();
		playSound.playBackgroundMusic(3);
		set_battle_state(STATE_VICTORYANIMATION);
	}

	/// <summary>
	/// Dims the screen, freezes CustomTime and shows the loss panel; no battle state change happens
	/// here.
	/// </summary>
	public void playerLose(){
		FindObjectOfType<FadeInRectangle>().set_opacity(0.7f);
		playSound.playBackgroundMusic(5);
		CustomTime.set_coefficient (0f, "BattleManager Lose");
		LosePanel.SetActive (true);
	}

	/// <summary>
	/// Saves first. Stage 49 is an endless run: a win increments UNDERWORLD_WINS and reloads
	/// BattleScene, a loss resets the counter and the stage to 0, and other stages go back to
	/// MainScene.
	/// </summary>
	public void EndLevel(){
		playServices.SaveData();

		if(playerInfo.getCurrentStage()!=49){
			loadingScreen.setLevelToLoad ("MainScene", 1);
		}else{
			bool gsb_winScreen = VictoryPanel.activeInHierarchy;
			bool gsb_lossScreen = LosePanel.activeInHierarchy;
			Debug.Log ("BattleManager: EndLevel() win=" + gsb_winScreen + " lose=" + gsb_lossScreen);


			if(gsb_winScreen){
				CloudVariables.set_value (CloudVariables.UNDERWORLD_WINS, CloudVariables.get_value (CloudVariables.UNDERWORLD_WINS)+1);
				loadingScreen.setLevelToLoad("BattleScene",1);
			}else if(gsb_lossScreen){
				CloudVariables.set_value (CloudVariables.UNDERWORLD_WINS, 0);
				playerInfo.setCurrentStage (0, "BattleManager: just died in endless level");
				loadingScreen.setLevelToLoad("MainScene",1);
			}else{
				Debug.Log ("no win or lose??");
				playerInfo.setCurrentStage (0, "BattleManager: error after endless level: no win or lose????");
				loadingScreen.setLevelToLoad("MainScene", 1);
			}

	
		}
	}

	/// <summary>
	/// Saves, then reloads the battle scene for the same level.
	/// </summary>
	public void RestartLevel(){
		playServices.SaveData();
		loadingScreen.setLevelToLoad ("BattleScene", 1);
	}

	public int get_cards_in_slot() {
		return cards_in_slot;
	}


	/*
	 * /\/\/\/\ EXECUTE
	 */

	private void Execute() {
		
		// Every object on a hit cell takes the cell's hit count as damage, delayed 0.3 s per slot
		// phase, so a cell hit twice, last by slot 2, deals 2 damage after 0.6 s.
		int enemies_killed = 0; 
		int gtype1=0;
		int gtype2=0;
		for (int y = 0; y < level.get_level_size (); y++) {
			for (int x = 0; x < level.get_level_size (); x++) {

				if (get_grid_attacks (x, y) > 0) {
					GameObject go = level.get_grid_object (x, y);
					if (go != null) {
						GridObject g = go.GetComponent<GridObject> ();
						if (g != null) {
							g.gridobject_takes_damage (get_grid_attacks (x, y), (get_grid_phase (x, y))*0.3f, x,y);
							if(g.get_grid_object_movement().this_is_enemy){gtype1++;}
							if(g.get_grid_object_movement().this_is_boss){gtype2++;}
							// Counts lifesteal cells hit, not deaths; each heals 5, so 3 such
							// cells give 15.
							if (get_grid_lifesteal (x, y)) {
								enemies_killed ++;
							}
						}
					}
				}
			}
		}

		if (enemies_killed > 0) {
			player.add_health_for_player ((int)enemies_killed * 5);
		}
		Debug.Log("EXECUTETETTIIN!!!! enemys="+gtype1+" bosses="+gtype2);
		// Plays the eye-and-sword animation on five or more enemy-flagged hit cells or on any
		// boss-flagged hit cell.
		if(gtype1 >= 5||gtype2 > 0){
			player.launch_eye_and_sword_animation ();
		}
		// Empties the grids and the preview so the next turn starts from the start cell.
		clear_grid_and_indicator_list ();
	}

	/// <summary>
	/// Returns true only when the cell holds a shielded object, the bypass flag is off and no
	/// earlier card in this combo already hit the cell. Slot order therefore matters: an earlier
	/// hit opens the shield for later cards.
	/// </summary>
	private bool CheckShield(int x, int y, bool shieldbreaker_keyword){

		if (shieldbreaker_keyword) {
			return false;
		}

		if (get_grid_attacks (x, y) > 0) {
			return false;
		}

		GameObject go = level.get_grid_object (x, y);
		if (go != null) {
			GridObject g = go.GetComponent<GridObject> ();
			if (g != null && g.get_shield ()) {
				return true;
			}
		}
		return false;
	}




	/// <summary>
	/// Resets all five grids including row -1, destroys the indicators and puts the player back at
	/// ((size-1)/2, -1), e.g. x = 2 for size 5. It also clears the step indicators and the combo
	/// flags.
	/// </summary>
	private void clear_grid_and_indicator_list() {
		for (int x = 0; x < level.get_level_size(); x++) {
			for (int i = -1; i < level.get_level_size (); i++) {
				set_grid_attacks (x, i, 0);
				set_grid_phase (x, i, 0);
				set_grid_step (x, i, false);
				set_grid_lifesteal (x, i, false);
				set_grid_currentposition (x, i, false);
			}
		}
		foreach (GameObject fooObj in indicatorList) {
			Destroy (fooObj);
		}
		indicatorList.Clear ();

		characterPosX = (level.get_level_size()-1)/2;
		characterPosY = -1;
		last_step_visualized_x = -1;
		last_step_visualized_y = -1;
		GridMovementIndicator.clear_step_grid ();

		cards_selected_on_this_combo = false;
		step_happened_on_this_combo = false;
		attack_happened_on_this_combo = false;
	}

	/// <summary>
	/// Setters silently ignore cells outside x 0..size-1 and y -1..size-1.
	/// </summary>
	private void set_grid_attacks(int x, int y, int value) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			grid_attacks [x, y + 1] = value;
		}
	}

	private void set_grid_phase(int x, int y, int value) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			grid_phase [x, y + 1] = value;
		}
	}

	private void set_grid_step(int x, int y, bool value) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			grid_step [x, y + 1] = value;
		}
	}

	private void set_grid_currentposition(int x, int y, bool value) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			grid_currentposition [x, y + 1] = value;
		}
	}

	private void set_grid_lifesteal(int x, int y, bool value) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			grid_lifesteal [x, y + 1] = value;
		}
	}

	/// <summary>
	/// Getters return 0 or false outside the grid, so neighbour checks need no bounds tests of
	/// their own.
	/// </summary>
	private int get_grid_attacks(int x, int y) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			return grid_attacks [x, y + 1];
		}
		return 0;
	}

	private int get_grid_phase(int x, int y) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			return grid_phase [x, y + 1];
		}
		return 0;
	}

	private bool get_grid_step(int x, int y) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			return grid_step [x, y + 1];
		}
		return false;
	}

	private bool get_grid_currentposition(int x, int y) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			return grid_currentposition [x, y + 1];
		}
		return false;
	}

	private bool get_grid_lifesteal(int x, int y) {
		if (x >= 0 && x < level.get_level_size () && y >= -1 && y < level.get_level_size ()) {
			return grid_lifesteal [x, y + 1];
		}
		return false;
	}



    /// <summary>
    /// Rebuilds the combo preview from scratch by applying the cards in slot order; each card's
    /// path and attacks start from wherever the previous card left the player.
    /// </summary>
    private void UpdateCombo()
    {
        int MAXSTEP = 20;

        clear_grid_and_indicator_list();
        player.clear_waypoints();

        for (int i = 0; i < MAX_SLOTS; i++)
        {
            CardInterface c = slotted_cards[i];
            if (c != null)
            {
                cards_selected_on_this_combo = true;
                if (c.is_there_step_in_grid())
                {
                    step_happened_on_this_combo = true;
                }
                if (c.is_there_attack_in_grid())
                {
                    attack_happened_on_this_combo = true;
                }
            }
        }

        // The start-cell movement marker appears only when some card steps or attacks.
        if (step_happened_on_this_combo || attack_happened_on_this_combo)
        {
            visualize_next_step(characterPosX, characterPosY, 0);
        }

		for (int i = 0; i < MAX_SLOTS; i++) {
			CardInterface c = slotted_cards [i];
			if (c != null) {
				bool stepfound = true;
				int stepcounter = 0;
				int nowsearchingstep = -1;
				// Direction 0 is up in the card (y - 1), which is forward (+y) on the level
				// because card y is flipped; opposite_dir stops the walk from stepping back into
				// the cell just left.
				int[] x_next = {0,0,-1,1};
				int[] y_next = {-1,1,0,0};
				int[] opposite_dir = {1,0,3,2};
				int prevx=0; // prev relative to cards own grid
				int prevy=0;

				int prev_absx = characterPosX;
				int prev_absy = characterPosY;
				// Follows cells marked 1 in the card grid outward from the card origin, for at
				// most MAXSTEP rounds.
				while (stepfound && stepcounter < MAXSTEP) {
					stepfound = false;
					stepcounter++;
					for (int n = 0; n < 4; n++) {
						if (c.get_grid_relative_to_start (prevx + x_next [n], prevy + y_next [n]) == 1 // on aina 'cards relative' askel 
							& n!=nowsearchingstep) {
							stepfound = true;
							prevx += x_next [n];
							prevy += y_next [n];
							// Only forward steps check shields, and GHOST cards pass the bypass
							// flag so they walk through. When a step is blocked, the card-relative
							// position still advances but the player stays, which shifts later
							// steps and the attack origin.
							if(n==0&&CheckShield(characterPosX+x_next[n],characterPosY-y_next[n],c.get_keyword(CardDatabase.keyword.GHOST))){
								visualize_blockindicator(characterPosX+x_next[n],characterPosY-y_next[n]);
							}else{
								characterPosX += x_next [n];
								characterPosY -= y_next [n];
							}
							// Clamps to x 0..size-1 and y -1..size-1, so a step off the edge
							// leaves the player where they were.
							if (characterPosX < 0) {
								characterPosX = 0;
							}
							if (characterPosX > level.get_level_size () - 1) {
								characterPosX = level.get_level_size () - 1;
							}
							if (characterPosY < -1) {
								characterPosY = -1;
							}
							if (characterPosY > level.get_level_size () - 1) {
								characterPosY = level.get_level_size () - 1;
							}
							nowsearchingstep = opposite_dir [n];
							visualize_next_step(characterPosX, characterPosY, n);
						}
					}
				}

				// Scans for cells marked 2 around the card's final step position; card yy maps to
				// level y as characterPosY - yy, so a negative yy is ahead of the player.
				for (int xx = -8; xx < 9; xx++) {
					for (int yy = -8; yy < 8; yy++) {
						if (c.get_grid_relative_to_start (xx+prevx, yy+prevy) == 2) {
							int dst_x = characterPosX+xx;
							int dst_y = characterPosY-yy;
                            Debug.Log("KORTISSA ATTACK! grid=("+dst_x+","+dst_y+") cardtype="+c.get_card_type()+" x,y=("+xx+","+yy+")");
                            // Targets on the start row, or cells the level reports as absent, are
                            // skipped.
                            if (dst_y >= 0 && level.get_grid(dst_x, dst_y))
                            {
                                bool blockfound = false;
                                // Shields can block only attacks aimed ahead of the player.
                                if (yy < 0)
                                {
                                    if (yy < -1)
                                    {
                                        // For targets two or more rows ahead, a shielded cell at
                                        // card row -2 or -1 that the card also attacks catches the
                                        // hit, and dst_y moves to it; the -1 row wins if both are
                                        // shielded. E.g. from y -1, an attack at yy -3 (y 2) is
                                        // stopped by a shield at y 1 or y 0.
                                        for (int offset = -2; offset <= -1; offset++)
                                        {
                                            int dst2_x = characterPosX + xx;
                                            int dst2_y = characterPosY - offset;
                                            if (CheckShield(dst2_x, dst2_y, c.get_keyword(CardDatabase.keyword.GUARDBREAK)) && c.get_grid_relative_to_start(xx + prevx, offset + prevy) == 2)
                                            {
                                                Debug.Log("ON KILPI eessä kohassa yy=" + offset);
                                                blockfound = true;
                                                dst_y = dst2_y;
                                            }
                                        }
                                    }
                                    if (CheckShield(dst_x, dst_y, c.get_keyword(CardDatabase.keyword.GUARDBREAK)))
                                    {
                                        Debug.Log("KILPI kohdassa (" + dst_x + "," + dst_y + ") y=" + yy + " chary=" + characterPosY);
                                        blockfound = true;
                                    }
                                    if (blockfound)
                                    {
                                        visualize_blockindicator(dst_x, dst_y);
                                    }
                                }
                                
                                // An unblocked hit adds one per card, records the slot as its
                                // phase, marks lifesteal and adds a player waypoint; a blocked hit
                                // registers nothing beyond its shield indicator.
                                if (!blockfound)
                                {

                                    set_grid_attacks(dst_x, dst_y, get_grid_attacks(dst_x, dst_y) + 1);
                                    set_grid_phase(dst_x, dst_y, i);
                                    if (c.get_keyword(CardDatabase.keyword.LIFESTEAL))
                                    {
                                        set_grid_lifesteal(dst_x, dst_y, true);
                                    }
                                    player.create_waypoint(dst_x, dst_y);
                                }
							}
						}
					}
				}
			}
		}
			

		// The position marker is shown only when cards are slotted and the player ends away from
		// the start cell.
		if (cards_in_slot > 0) {
			if (!(characterPosX == ((level.get_level_size()-1)/2) && characterPosY == -1)) {
				set_grid_currentposition (characterPosX, characterPosY, true);
			}
		}
		visualize_combo ();
	} //update

    /// <summary>
    /// Spawns a movement indicator unless the cell matches the last one marked.
    /// </summary>
    private void visualize_next_step(int x, int y, int dir) {
        if (x != last_step_visualized_x || y != last_step_visualized_y)
        {
            GameObject prefab = Instantiate(movementIndicatorPrefab);
            prefab.transform.position = level.get_grid_position(x, y);
            prefab.transform.localScale = level.get_grid_scale(x, y);

            prefab.GetComponent<GridMovementIndicator>().initialize(x, y);
            indicatorList.Add(prefab);
            last_step_visualized_x = x;
            last_step_visualized_y = y;
        }
    }

    private void visualize_blockindicator(int x, int y)
    {
        GameObject prefab = Instantiate(blockIndicatorPrefab);
        prefab.transform.position = level.get_grid_position(x, y);
        prefab.transform.localScale = level.get_grid_scale(x, y);
        indicatorList.Add(prefab);
    }

	/// <summary>
	/// Marks every hit cell and the final player cell, scanning from row -1 so targets and
	/// positions on the start row are included.
	/// </summary>
	private void visualize_combo() {
		for (int x = 0; x < level.get_level_size(); x++) {
			for (int y = -1; y < level.get_level_size (); y++) {
				if (get_grid_attacks (x, y) > 0) {
					GameObject prefab = Instantiate (attackIndicatorPrefab);
					prefab.transform.position = level.get_grid_position(x,y);
					prefab.transform.localScale = level.get_grid_scale(x, y);
					indicatorList.Add (prefab);
				}
				if (get_grid_currentposition (x, y)) {
					GameObject prefab = Instantiate (playerPositionIndicatorPrefab);
					prefab.transform.position = level.get_grid_position(x,y);
					prefab.transform.localScale = level.get_grid_scale(x, y);
					indicatorList.Add (prefab);
				}
			}
		}
	}
}
