/*
 * Drives the player's sprite animation as a state machine and keeps health and block with their
 * bars. Start looks up scene objects by name and enters the first entry state. Each frame, Update
 * runs update_animation, which shows the current state's frames, moves the image and shadow, plays
 * sounds and switches state when its time runs out. Attacks need an order: create_waypoint fills
 * the grid path, start_attack begins the wind-up, and the attacking state spawns one effect per
 * waypoint before the return. hurt_player and win change state from outside, but once dying the
 * state never changes again.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

    // animations

    public Sprite[] entry1_animation;
    public Sprite[] entry2_animation;

    public Sprite[] idle_animation;

    public Sprite[] attack_animation;
    public Sprite[] return_from_attack_animation;

    public Sprite[] die_animation;

    public Sprite[] victory_animation;

    // ANIMATION LENGTHS

    const float ENTRY1_ANIMATION_LENGTH = 0.6f;
    const float ENTRY2_ANIMATION_LENGTH = 1f;

    const float IDLE_ANIMATION_LENGTH = 1f;
    const float HURT_ANIMATION_LENGTH = 0.5f;
    const float DYING_ANIMATION_LENGTH = 2f;
    /// <summary>
    /// Lets the ENEMY_DYING_STARTED request go out only once per attack return. The flag is cleared
    /// on every attacking frame.
    /// </summary>
    bool enemy_dying_started = false;

    const float STARTING_ATTACK_ANIMATION_LENGTH = 0.5f;
    const float ATTACKING_ANIMATION_LENGTH = 1f;
    const float ATTACKRETURN_ANIMATION_LENGTH = 1.4f;

    const float VICTORY_ANIMATION_LENGTH = 2f;

    const float ATTACKRETURN_COEFFICIENT = 0.5f;

    const float HURT_ANIMATION_RADIUS = 0.6f;
    const float ENTRY1_HEIGHT = 5.5f;
    const float ENTRY3_HEIGHT = 2f;

    enum STATE {
        ENTRYSTATE1,
        ENTRYSTATE2,
        IDLE,
        STARTING_ATTACK,
        ATTACKING,
        ATTACKRETURN,
        HURT,
        DYING,
        WON
    };

    STATE player_state;
    /// <summary>
    /// set_state resets this to 0 and each update_animation call increments it at its end. States
    /// test for the value 1 to play a sound on a single frame only.
    /// </summary>
    int state_frame_counter;
    float animation_timer;

    SpriteRenderer player_image;
    SpriteRenderer shadow_image;

    Vector3 image_start_position;
    Vector3 shadow_start_scale;

    Transform image_transform;
    Transform shadow_transform;

    int number_of_waypoints;
    int current_waypoint;
    /// <summary>
    /// Grid cells of the attack path in order, with room for 50 entries. number_of_waypoints counts
    /// the valid entries and current_waypoint points to the next cell to visit.
    /// </summary>
    int[] waypoint_x;
    int[] waypoint_y;

    // private

    int MAX_HEALTH;
    int health;
    int MAX_BLOCK;
    int block;

    /// <summary>
    /// Damage expected to land, shown by incoming_damage_bar. hurt_player subtracts both the
    /// blocked part and the part taken.
    /// </summary>
    int incoming_damage;

    // medium detail
    
    HealthBar health_bar;
    HealthBar block_health_bar;
    HealthBar incoming_damage_bar;
    UnityEngine.UI.Text health_text;

    LevelGridManager level;
    PlaySound play_sound;

    public GameObject damage_popup;
    public GameObject blood1;
    public GameObject eye_and_sword_animation;

    public GameObject grid_attack_animation;

    BattleManager battle;
    TextMesh textmesh;


    bool invulnerable;

    bool entry_sound_played;

    // Use this for initialization
    void Start () {
        // Start needs scene objects named BattleManager, playerstatetext_temp, LevelGrid,
        // GameManager, HealthPivot, HealthBlockPivot, IncomingDamagePivot and HealthText, plus the
        // children player_image and shadow.
        battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();
        textmesh = GameObject.Find("playerstatetext_temp").GetComponent<TextMesh>();
        level = GameObject.Find("LevelGrid").GetComponent<LevelGridManager>();
        play_sound = GameObject.Find("GameManager").GetComponent<PlaySound>();

        // player sprite

        image_transform = transform.Find("player_image");
        player_image = image_transform.GetComponent<SpriteRenderer>();
        // Stored so entry and hurt offsets are added to a fixed base instead of piling up frame
        // after frame.
        image_start_position = new Vector3 (image_transform.localPosition.x, image_transform.localPosition.y, image_transform.localPosition.z);

        shadow_transform = transform.Find("shadow");
        shadow_image = shadow_transform.GetComponent<SpriteRenderer>();
        shadow_start_scale = new Vector3(shadow_transform.localScale.x, shadow_transform.localScale.y, shadow_transform.localScale.z);

        set_state(STATE.ENTRYSTATE1);

        MAX_HEALTH = 100;
        health = MAX_HEALTH;

        MAX_BLOCK = 100;
        block = 0;

        health_bar = GameObject.Find("HealthPivot").GetComponent<HealthBar>();
        block_health_bar = GameObject.Find("HealthBlockPivot").GetComponent<HealthBar>();
        incoming_damage_bar = GameObject.Find("IncomingDamagePivot").GetComponent<HealthBar>();
        health_text = GameObject.Find("HealthText").GetComponent<UnityEngine.UI.Text>();

        visualize_health();
        block_health_bar.set_lerp((float)block / (float)MAX_BLOCK);


        // initialize attack animation waypoints
        number_of_waypoints = 0;
        current_waypoint = 0;
        waypoint_x = new int[50];
        waypoint_y = new int[50];
    }
	
	// Update is called once per frame
	void Update () {
        update_animation();
        textmesh.text = "state:" + player_state + " timer=" + animation_timer;
	}

    public void set_block(int value) {
        block = value;
        block_health_bar.set_lerp((float)block / (float)MAX_BLOCK);
    }

    public int get_block() {
        return block;
    }

    public void set_invulnerable() {
        invulnerable = true;
    }

    public void add_block_for_player(int amount) {
        // Block has no upper limit here. The bar receives block / MAX_BLOCK as it is.
        block += amount;
        block_health_bar.set_lerp((float)block / (float)MAX_BLOCK);
    }

    public void remove_all_block() {
        block = 0;
        block_health_bar.set_lerp((float)block / (float)MAX_BLOCK);
    }

    public int get_health() {
        return health;
    }

    public void add_health_for_player(int amount) {
        health += amount;
        if (health > MAX_HEALTH) {
            health = MAX_HEALTH;
        }
        visualize_health();

        // effect
        GameObject damage_number_object = (GameObject)Instantiate(
            damage_popup,
            transform.position,
            Quaternion.identity
        );
        DamagePopup dp = damage_number_object.GetComponent<DamagePopup>();
        // Healing popups drift upward (y between 0.3 and 0.4), while damage popups drift downward.
        dp.initialize(amount, new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 0.4f), 0f));
    }

    public void set_incoming_damage(int value) {
        incoming_damage = value;
        visualize_health();
    }

    public bool hurt_player(int damage_amount) {
        // cant hurt player when you're dying a painful death
        if (player_state == STATE.DYING) {
            return false;
        }

        // take into account player block
        if (block > 0) {
            // Block absorbs first. With block 30 and a hit of 50, 20 gets through, block drops to
            // 0 and incoming_damage falls by the 30 absorbed. With block 80, the hit is fully
            // absorbed, block becomes 30, and no hurt state follows.
            int added_block = damage_amount;
            damage_amount = damage_amount - block;
            if (damage_amount < 0) {
                damage_amount = 0;
            }
            block = block - added_block;
            if (block < 0) {
                block = 0;
            }
            block_health_bar.set_lerp((float)block / (float)MAX_BLOCK);

            // the blocked part of the hit is no longer incoming either
            incoming_damage -= added_block - damage_amount;
            if (incoming_damage < 0) {
                incoming_damage = 0;
            }
            visualize_health();
        }

        if (damage_amount > 0) {

            player_state = STATE.HURT; // hurt state will be played regardless of hurt amount
            // The state is set directly rather than through set_state, so the timer is not reset
            // and any state except DYING is interrupted. A timer past 0.5 restarts at 0, and one
            // past 0.25 is mirrored, so 0.4 becomes 0.1.
            if (animation_timer > HURT_ANIMATION_LENGTH) {
                animation_timer = 0f;
            }
            if (animation_timer > 0.25) {
                animation_timer = HURT_ANIMATION_LENGTH - animation_timer;
            }

            // if player is not invulnerable, hurt player
            if (!invulnerable) {
                // Invulnerability only protects health. Block, incoming damage, the hurt
                // animation, the popup and the sound still apply.
                health -= damage_amount;
            }
            if (health < 0) {
                health = 0;
            }

            // monsters incoming damage has to be reduced too
            incoming_damage -= damage_amount;
            if (incoming_damage < 0) {
                incoming_damage = 0;
            }

            visualize_health();

            Debug.Log("PELAAJALTA MENI " + damage_amount + " HEALTHIA!!");

            // effect

            GameObject damage_number_object = (GameObject)Instantiate(
                damage_popup,
                transform.position,
                Quaternion.identity
            );
            DamagePopup dp = damage_number_object.GetComponent<DamagePopup>();
            dp.initialize(damage_amount, new Vector3(Random.Range(-1.6f, 1.6f), Random.Range(-0.1f, -0.8f), 0f));


            GameObject blood = (GameObject)Instantiate(
                blood1,
                transform.position,
                Quaternion.identity
            );


            // Reaching 0 health enters DYING. Otherwise a hurt sound is picked from clip indices
            // 36 to 39, because the integer Random.Range excludes its upper bound.
            if (health == 0) {
                set_state(STATE.DYING);
                int die = 48;
                play_sound.playOnce(die);
            }
            else {
                int soundRandom = Random.Range(36, 40);
                play_sound.playOnce(soundRandom);
            }
        }

        // Returns false only when already dying. It returns true otherwise, even when the whole
        // hit was blocked.
        return true;
    }

    private void set_state(STATE value) {
        // DYING is final: once it is entered, every later request is ignored and logged.
        if (player_state != STATE.DYING) {
            player_state = value;
            animation_timer = 0f;
            state_frame_counter = 0;
        } else {
            Debug.Log("PlayerScript: cannot change dying state!");
        }
    }

    public void win() {
        set_state(STATE.WON);
        Debug.Log("WIN! player in now invulnerable");
        // This only protects health. hurt_player can still switch the state from WON to HURT,
        // which then ends in IDLE.
        invulnerable = true;
        int win = 47;
        play_sound.playOnce(win);
    }

    bool update_timer_and_set_animation_frame(ref float timer, float TIME, Sprite[] frames) {
        // Picks the frame from the timer before this frame's step. For example, 8 frames over 1
        // second at timer 0.3 give index 2. An index outside the array leaves the previous sprite
        // showing. Returns true once the timer reaches TIME.
        int animation_index = (int)(frames.Length * timer / TIME);
        // update animation
        if (animation_index >= 0 && animation_index < frames.Length) {
            player_image.sprite = frames[animation_index];
        }
        timer = timer + CustomTime.deltaTime;
        if (timer >= TIME) {
            return true;
        }
        return false;
    }

    void update_animation() {


        if (player_state == STATE.ENTRYSTATE1) {

            if (!update_timer_and_set_animation_frame(ref animation_timer, ENTRY1_ANIMATION_LENGTH, entry1_animation)) {
                // The player falls in from above. At timer 0.3 of 0.6, height_amount is 0.5, so
                // the image sits 2.75 units up and the shadow is at 0.55 of its start scale. The
                // shadow grows to full size on landing.
                float height_amount = 1f - animation_timer / ENTRY1_ANIMATION_LENGTH;
                if (height_amount < 0) {
                    height_amount = 0f;
                }
                image_transform.localPosition = image_start_position + new Vector3(0f, height_amount * ENTRY1_HEIGHT, 0f);
                shadow_transform.localScale = (0.1f + 0.9f * (1f - height_amount)) * shadow_start_scale;

                // play first entry sound
                if (!entry_sound_played && animation_timer > 0.1f) {
                    int sound = 29;
                    play_sound.playOnce(sound);
                    entry_sound_played = true;
                }
            } else {
                set_state(STATE.ENTRYSTATE2);
            }
        }
        else
        if (player_state == STATE.ENTRYSTATE2) {

            if (!update_timer_and_set_animation_frame(ref animation_timer, ENTRY2_ANIMATION_LENGTH, entry2_animation)) {
                image_transform.localPosition = image_start_position;

                if (state_frame_counter == 1) {
                    int sound = 41;
                    play_sound.playOnce(sound);
                }
            } else {
                set_state(STATE.IDLE);
            }
        }
        else
        if (player_state == STATE.STARTING_ATTACK) {

            if (!update_timer_and_set_animation_frame(ref animation_timer, STARTING_ATTACK_ANIMATION_LENGTH, attack_animation)) {
                image_transform.localPosition = image_start_position;

                if (state_frame_counter == 1) {
                    int sound= 30;
                    play_sound.playOnce(sound);
                }
                
            } else {
                // enemy needs preparation time before attacking
                battle.set_battle_state(BattleManager.BATTLE_STATE.ENEMY_INCOMING_ATTACK);

                set_state (STATE.ATTACKING);
            }

        }
        else
        if (player_state == STATE.ATTACKING) {

            // The player is hidden during the attack. ATTACKRETURN brings back the sprite frames
            // and the shadow scale.
            player_image.sprite = null;
            shadow_transform.localScale = new Vector3(0f, 0f, 0f);

            animation_timer = animation_timer + CustomTime.deltaTime;
            // Every 0.1 seconds one grid effect spawns at the next waypoint, the timer resets, and
            // one of sounds 31 to 34 plays. After the last waypoint the timer runs on, so
            // ATTACKRETURN begins about 0.1 seconds per waypoint plus 1 second later; 5 waypoints
            // take roughly 1.5 seconds.
            if (animation_timer > 0.1f) {
                if (current_waypoint < number_of_waypoints) {
                    
                    GameObject new_object = (GameObject)Instantiate(
                        grid_attack_animation
                    );
                    new_object.transform.position = level.get_grid_position(waypoint_x[current_waypoint], waypoint_y[current_waypoint]);

                    current_waypoint++;
                    animation_timer = 0f;

                    int soundRandom = Random.Range(31, 35);
                    play_sound.playOnce(soundRandom);
                } else {
                    // Clearing the count after the path is used lets the next create_waypoint
                    // calls build a new path from index 0.
                    number_of_waypoints = 0;
                }
            }

            if (animation_timer > ATTACKING_ANIMATION_LENGTH) {
                set_state(STATE.ATTACKRETURN);
            }

            // make sure enemy does not attack this time
            battle.stay_in_battle_state(BattleManager.BATTLE_STATE.PLAYER_ATTACKING);
            enemy_dying_started = false;
        } else
        if (player_state == STATE.ATTACKRETURN) {


            // enemy can start dying a bit before attack is completely over
            if (!enemy_dying_started && animation_timer > ATTACKRETURN_ANIMATION_LENGTH * 0.5f) {
                battle.set_battle_state(BattleManager.BATTLE_STATE.ENEMY_DYING_STARTED);
                enemy_dying_started = true;
            }


            if (!update_timer_and_set_animation_frame(ref animation_timer, ATTACKRETURN_ANIMATION_LENGTH, return_from_attack_animation)) {
                // The shadow returns at full scale and fades in, with alpha rising from 0 to 1
                // across the 1.4 seconds.
                float stay_timer = animation_timer / ATTACKRETURN_ANIMATION_LENGTH;
                if (stay_timer < 0) {
                    stay_timer = 0f;
                }
                shadow_transform.localScale = shadow_start_scale;

                shadow_image.color = new Color(1f, 1f, 1f, stay_timer);

                if (state_frame_counter == 1) {
                    int sound = 35;
                    play_sound.playOnce(sound);
                }
            } else {
                set_state(STATE.IDLE);
            }
        } else
        if (player_state == STATE.IDLE) {

            // Idle loops by restarting the timer each time it reaches one second.
            if (update_timer_and_set_animation_frame(ref animation_timer, IDLE_ANIMATION_LENGTH, idle_animation)) {
                animation_timer = 0f;
            }
        }
        else
        if (player_state == STATE.HURT) {

            // Hurt reuses the idle frames; only the position changes.
            update_timer_and_set_animation_frame(ref animation_timer, HURT_ANIMATION_LENGTH, idle_animation);

            float fraction = animation_timer / HURT_ANIMATION_LENGTH;
            if (fraction > 1) {
                fraction = 1f;
                set_state(STATE.IDLE);
            }

            // Downward dip with offset -0.6 · fraction · sin(3.14 · fraction). It is -0.3 at
            // fraction 0.5 and back near zero at 1.
            image_transform.localPosition = image_start_position + fraction * new Vector3(0f, -HURT_ANIMATION_RADIUS * Mathf.Sin(fraction * 3.14f), 0f);
        }
        else
        if (player_state == STATE.WON) {

            update_timer_and_set_animation_frame(ref animation_timer, VICTORY_ANIMATION_LENGTH, victory_animation);
            // Clamping holds the last victory frame: at the full length the index equals the frame
            // count, which is out of range, so the sprite stays.
            if (animation_timer > VICTORY_ANIMATION_LENGTH) {
                animation_timer = VICTORY_ANIMATION_LENGTH;
            }
        }
        else
        if (player_state == STATE.DYING) {

            Vector3 pos = image_transform.localPosition;
            // x is forced to 0 while dying. y keeps whatever offset a hurt dip left behind.
            pos.x = 0f;
            image_transform.localPosition = pos;

            update_timer_and_set_animation_frame(ref animation_timer, DYING_ANIMATION_LENGTH, die_animation);
            if (animation_timer > DYING_ANIMATION_LENGTH) {
                animation_timer = DYING_ANIMATION_LENGTH;

                // After the 2-second die animation, a loss is reported unless the victory panel is
                // already showing.
                if (health == 0 && battle.VictoryPanel.activeInHierarchy == false) {
                    battle.playerLose();
                }
            }
        }

        state_frame_counter++;
    }

    public void start_attack() {
        // access battle script to see how many waypoints are needed

        if (battle.get_cards_in_slot() > 0) {
            current_waypoint = 0;
            set_state(STATE.STARTING_ATTACK);
        }
    }

    public void launch_eye_and_sword_animation() {
        Debug.Log("MIEKKA ÄND SILMÄ");
        GameObject new_object = (GameObject)Instantiate(eye_and_sword_animation, GameObject.Find("animation_parent").transform);
        new_object.transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    public void clear_waypoints() {
        number_of_waypoints = 0;
    }

    public void create_waypoint(int x, int y) {
        if (number_of_waypoints < 50) {
            waypoint_x[number_of_waypoints] = x;
            waypoint_y[number_of_waypoints] = y;

            number_of_waypoints++;

            // remove waypoints that are on top of each other
            if (number_of_waypoints > 1) {
                if (waypoint_x[number_of_waypoints - 1] == waypoint_x[number_of_waypoints - 2]) {
                    if (waypoint_y[number_of_waypoints - 1] == waypoint_y[number_of_waypoints - 2]) {
                        number_of_waypoints--;
                    }
                }
            }
        }
    }


    void visualize_health() {
        health_bar.set_lerp((float)health / (float)MAX_HEALTH);
        health_text.text = health.ToString();
        // The incoming bar shows health plus block minus incoming damage, clamped to 0 to
        // MAX_HEALTH. Health 60, block 20 and incoming 50 give 30, a bar fraction of 0.3.
        int incoming_damage_temp = health + block - incoming_damage;
        if (incoming_damage_temp > MAX_HEALTH) {
            incoming_damage_temp = MAX_HEALTH;
        }
        if (incoming_damage_temp < 0) {
            incoming_damage_temp = 0;
        }
        incoming_damage_bar.set_lerp((float)incoming_damage_temp / (float)MAX_HEALTH);
    }
}
