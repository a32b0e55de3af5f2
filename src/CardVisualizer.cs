/*
 * Builds a card's sprite-based look and animates it in the world. Each setter assigns sprites from
 * the inspector arrays and registers the renderer in a fixed-size list, together with the sprite,
 * its starting sortingOrder and the card face it belongs to. set_title empties that list, so a
 * full build starts with it. The list drives three things: blanking the sprites of the face turned
 * away, based on graphics_parent's y rotation; shifting sortingOrder by card layer; and the darken
 * tint. start_moving blends position, scale and z rotation over time, and adds a sine hop and a y
 * flip on graphics_parent.
 */
using UnityEngine;

public class CardVisualizer : MonoBehaviour {

	/// <summary>
	/// Cleared by set_layer_in_front_of_ui after it applies its layer. From then on
	/// set_sprite_sorting_layers does nothing, so later layer changes and jump layering no longer
	/// alter sortingOrder.
	/// </summary>
	bool AUTOMATIC_LAYERING = true;

	public Sprite[] sprite_gridicon;
	public Sprite[] sprite_cardbackgrounds;
	public Sprite[] sprite_backbackgrounds;
	public Sprite[] sprite_keywordicon;
	public Sprite[] sprite_manabackground;
	public Sprite[] sprite_mananumber;
	public Sprite[] sprite_art;
	public Sprite[] sprite_bordervertical;
	public Sprite[] sprite_borderhorizontal;
	public Sprite[] sprite_rarity;



	/// <summary>
	/// Each card layer spans 5 sortingOrder values across 30 layers. A sprite's order is its
	/// original order plus 150 − (layer + 1) × 5. For original order 2, layer 0 gives 147 and layer
	/// 29 gives 2, so lower layer numbers draw on top.
	/// </summary>
	const int LAYERS_IN_CARD = 5;
	const int CARDLAYERS_IN_SCENE = 30;
	const int CARDLAYERS_IN_JUMP = 10;
	const int CARDSPRITE_BASE_LAYER = (0);


	/// <summary>
	/// Parallel arrays, valid for indices 0 to sprites_to_sort − 1. initialize fixes the capacity
	/// at 80, and add_sprite_to_sorting_list ignores renderers beyond it.
	/// </summary>
	SpriteRenderer[] spriterenderer_to_sort;
	Sprite[] sprite_to_sort;
	int[] sprite_sort_original_value;
	bool[] sprite_sort_frontside;
	int sprites_to_sort;

	bool grid_added_to_sort_list;

	/// <summary>
	/// Only ever set to true in this class, once any grid cell is a step or an attack. It hides the
	/// grid icons when false and suppresses the keyword text when true.
	/// </summary>
	bool show_grid;

	bool frontside_showing;
	/// <summary>
	/// Starts false. The first check with the front showing therefore counts as a change and
	/// refreshes the sprites.
	/// </summary>
	bool frontside_showing_last_frame;

	/// <summary>
	/// Grid cell values; a non-empty value v uses sprite_gridicon[v − 1].
	/// </summary>
	public const int GRID_EMPTY = 0;
	public const int GRID_STEP = 1;
	public const int GRID_ATTACK = 2;
	public const int GRID_START = 3;

	public const int BACK_INSTANT = 0;
	public const int FRONT_INSTANT = 1;
	public const int FRONT_TO_FRONT_HORIZONTALJUMP = 2;
	public const int BACK_TO_FRONT_HORIZONTALJUMP = 3;
	public const int FRONT_TO_BACK_HORIZONTALJUMP = 4;
	public const int FRONT_TO_FRONT_LINEAR = 5;
	/// <summary>
	/// move_timer runs from −pre_delay up to total_move_time. It stays negative while the pre-delay
	/// elapses.
	/// </summary>
	float total_move_time;
	float move_timer;
	int movetype;
	bool moving;

	/// <summary>
	/// graphics_parent carries the hop and the flip, while the card's own transform carries
	/// position, scale and z rotation.
	/// </summary>
	Transform graphics_parent;
	Vector3 move_parent_start_position;
	Vector3 move_parent_end_position;
	Vector3 move_parent_start_size;
	Vector3 move_parent_end_size;
	float move_parent_start_rotation;
	float move_parent_end_rotation;
	Vector3 move_start_rotation;

	bool following_target;
	Transform target;

	/// <summary>
	/// layer is the resting layer. last_visualized_layer is the layer most recently written to
	/// sortingOrder, which can be a temporary jump layer.
	/// </summary>
	int layer;
	int last_visualized_layer;

	PlaySound play_sound;

	bool darkening;
	float darkening_target;
	float darkening_time;
	float darkening_timer;

	void Awake() {
		GameObject gamemanager;
		gamemanager = GameObject.Find ("GameManager");
		// Without a GameManager object, play_sound stays null and movement plays no sound.
		if (gamemanager != null) {
			play_sound = gamemanager.GetComponent<PlaySound> ();
		}
		initialize ();
	}

	void Update(){
		if (moving) {
			update_moving();
		}
		// Copying the target only happens when the card is not moving; start_moving clears the
		// target, so a follow must be set again after a move.
		if (!moving && following_target) {
			transform.position = target.position;
			transform.localScale = target.localScale;
			transform.rotation = target.rotation;
		}
		check_front_or_backside_visible ();
		if (darkening) {
			update_darkening ();
		}

		// On non-Android platforms, the T key applies a random darken for testing.
		if (Application.platform != RuntimePlatform.Android){ // not on androids
			if (Input.GetKeyDown (KeyCode.T)){
				darken(Random.Range(0f,1f), Random.Range (0.1f, 3f));
			}
		}
	}

	void initialize(){

		total_move_time = 0;
		move_timer = 0;
		moving = false;


		graphics_parent = transform.Find ("graphics_parent");

		spriterenderer_to_sort = new SpriteRenderer[80];
		sprite_to_sort = new Sprite[spriterenderer_to_sort.Length];
		sprite_sort_original_value = new int[spriterenderer_to_sort.Length];
		sprite_sort_frontside = new bool[spriterenderer_to_sort.Length];



	}

	void check_front_or_backside_visible() {
		float y_rotation;
		// eulerAngles.y lies in 0 to 360, so it is folded into −180 to 180. For example, 270
		// becomes −90, which counts as the back face because the bounds are exclusive.
		y_rotation = graphics_parent.localRotation.eulerAngles.y;
		if (y_rotation > 180) {
			y_rotation -=360;
		}
		if (y_rotation > -90 && y_rotation < 90) {
			frontside_showing = true;
		} else {
			frontside_showing = false;
		}

		bool request_update;
		request_update = false;
		// Sprites are swapped only on the frame the visible face changes, not every frame.
		if (frontside_showing != frontside_showing_last_frame) {
			request_update = true;
		}
		frontside_showing_last_frame = frontside_showing;
		if (request_update) {
			update_front_or_backside_visible();
		}
	
	}

	void update_front_or_backside_visible() {
		// Renderers of the hidden face get a null sprite, and the sprite stored at registration
		// brings them back when that face turns toward the camera.
		for (int i=0;i<sprites_to_sort;i++){
			if (sprite_sort_frontside[i] == frontside_showing){
				spriterenderer_to_sort[i].sprite = sprite_to_sort[i];
			} else {
				spriterenderer_to_sort[i].sprite = null;
			}
		}
	}

	/// <summary>
	/// Sets up the darkening; update_darkening applies it over the following frames.
	/// </summary>
	public void darken(float opacity, float time){	// opacity between 0-1, opacity = 0 is normal, opacity = 1 is very dark, time is time taken transitioning
		darkening = true;
		darkening_timer = 0;
		darkening_time = time;
		darkening_target = opacity;
		// A non-positive time would make update_darkening divide by zero, so it is raised to 0.01
		// s, which is effectively instant.
		if (darkening_time <= 0) {
			darkening_time = 0.01f;
		}
	}

	void update_darkening() {
		darkening_timer += Time.deltaTime;
		// The timer is clamped so the last frame lands exactly on t = 1 before darkening stops.
		if (darkening_timer > darkening_time) {
			darkening_timer = darkening_time;
			darkening = false;
			
		}
		float t;
		// Example: with opacity 0.5 over 2 s, after 1 s t = 0.5 and c = 0.5 + 0.5 × 0.5 = 0.75.
		t = darkening_timer/darkening_time;
		if (t < 0) {
			t = 0;
		}
		if (t > 1) {
			t = 1;
		}

		// This blends from 1 (no tint) at t = 0 to 1 - darkening_target at t = 1. The result is used
		// as the RGB multiplier, so opacity 0 stays normal and opacity 1 ends black.
		float c = (1 - t * 1) + t * (1 - darkening_target); //color

		Color color = new Color (c, c, c, 1);

		for (int i=0;i<sprites_to_sort;i++){
			// Only renderers currently showing a sprite, on the visible face, are tinted. Sprites
			// on the hidden face keep their previous color.
			if (spriterenderer_to_sort[i].sprite != null){
			spriterenderer_to_sort [i].color = color;
			}
		}
	}

	// safe gridsquare (0,0) is bottom left, (1,1), is row+1, column+1


	public void set_title(string title){
		// Resets the sorting list and the grid flag, so this must be the first setter when a card
		// is built. Renderers registered earlier are forgotten for layering, flipping and
		// darkening.
		sprites_to_sort = 0;
		grid_added_to_sort_list = false;

		Transform title_transform = graphics_parent.Find ("title_text_parent");
		BitmapFont bitmapfont = title_transform.gameObject.GetComponent<BitmapFont> ();

		bitmapfont.print (title);

		// print leaves one active child per shown character, and only those are registered.
		for (int i=0;i<title_transform.childCount;i++){
			if (title_transform.GetChild(i).gameObject.activeInHierarchy){
				add_sprite_to_sorting_list(title_transform.GetChild(i).GetComponent<SpriteRenderer>(), true);
			}
		}
	}

	/// <summary>
	/// g must be at least 5 × 5 and is read as g[column, row]. Cells whose child object is missing
	/// are skipped, including the CardInterface update.
	/// </summary>
	public void set_grid(int[,] g) {
		CardInterface card_component = gameObject.GetComponent<CardInterface>();

		Transform grid_transform = graphics_parent.Find ("grid_parent");

		for (int j=0;j<5;j++){
			for (int i=0;i<5;i++){
				if (g[i,j] == GRID_ATTACK || g[i,j] == GRID_STEP){
					show_grid = true;
				}
			}
		}

		for (int j=0;j<5;j++){
		for (int i=0;i<5;i++){
				string text_name;
				// Adding 48 turns 0 to 4 into the characters '0' to '4', so cell (2, 3) looks up
				// "grid23".
				text_name = "grid" + (char)(i + 48) + (char)(j + 48);

				Transform keyword_transform = grid_transform.Find(text_name);
			if (keyword_transform != null) {
					SpriteRenderer sr = keyword_transform.GetComponent<SpriteRenderer>();
					// Empty cells are always blank. Other cells, including start cells, are blank
					// when the grid has no step or attack cell.
					if (g[i,j] == GRID_EMPTY || !show_grid){
						sr.sprite = null;
					} else {
						sr.sprite = sprite_gridicon[g[i,j]-1];
					}

					// The first call after set_title adds the grid cells to the list. Later calls only
					// refresh the stored sprite, so the list never holds a cell twice.
					if (!grid_added_to_sort_list) {
						add_sprite_to_sorting_list(sr, true);
					} else {
						for (int s=0;s<sprites_to_sort;s++){
							if (spriterenderer_to_sort[s] == sr){
								sprite_to_sort[s] = sr.sprite;
							}
						}
					}
					card_component.set_grid (i, j, g[i, j]);
				}
			}
		}

		// Marks the grid cells as listed, so a later set_grid before the next set_title only
		// refreshes the stored sprites.
		grid_added_to_sort_list = true;
	}

	public void set_backgrounds(int cardbackground_index, int backbackground_index){

		SpriteRenderer sr;

		sr = graphics_parent.Find ("cardbackground").GetComponent<SpriteRenderer>();
		sr.sprite = sprite_cardbackgrounds [cardbackground_index];
		// The card background belongs to the front face and the back background to the back face,
		// so flipping swaps which one is drawn.
		add_sprite_to_sorting_list(sr, true);

		sr = graphics_parent.Find ("backbackground").GetComponent<SpriteRenderer>();
		sr.sprite = sprite_backbackgrounds[backbackground_index];
		add_sprite_to_sorting_list(sr, false);
	}

	/// <summary>
	/// k needs at least three entries, matched to the children keyword_0 to keyword_2.
	/// </summary>
	public void set_keywords(CardDatabase.keyword[] k, int block_amount, int chakra_amount, int draw_amount){

	
		CardInterface card_component = gameObject.GetComponent<CardInterface>();
		card_component.set_keywords (k);
		card_component.set_block_amount (block_amount);
		card_component.set_chakra_amount (chakra_amount);
		card_component.set_draw_amount (draw_amount);



		Transform keyword_parent_transform = graphics_parent.Find ("keyword_parent");

		for (int i=0;i<3;i++){
			string name;
			name = "keyword_" + (char)(i + 48);

			Transform keyword_transform = keyword_parent_transform.Find(name);
			if (keyword_transform != null) {
				SpriteRenderer sr = keyword_transform.GetComponent<SpriteRenderer>();
				if (k[i] == CardDatabase.keyword.NONE){
					sr.sprite = null;
				} else {
					// The icon array has no entry for NONE, so enum value n uses icon n - 1.
					sr.sprite = sprite_keywordicon[(int)k[i] - 1]; // KEYWORD_EMPTY is the first one
				}
				add_sprite_to_sorting_list(sr, true);
			}
		}
		// Keyword text is only drawn on cards without a grid, so set_grid has to be called before
		// this for that rule to apply. Slots fill in the order BLOCK, DRAW, CHAKRA. For example, a
		// card with only DRAW and CHAKRA puts DRAW text in keyword_text_parent_0 and CHAKRA text
		// in keyword_text_parent_1.
		if (!show_grid) {
			int amount_of_keywords = 0;
			if (card_component.get_keyword (CardDatabase.keyword.BLOCK)) {
				Transform keyword_text_transform = graphics_parent.Find ("keyword_text_parent_" + amount_of_keywords);
				BitmapFont bitmapfont = keyword_text_transform.gameObject.GetComponent<BitmapFont> ();
				bitmapfont.print ("+" + card_component.get_block_amount () + " BLOCK");

				for (int i = 0; i < keyword_text_transform.childCount; i++) {
					if (keyword_text_transform.GetChild (i).gameObject.activeInHierarchy) {
						add_sprite_to_sorting_list (keyword_text_transform.GetChild (i).GetComponent<SpriteRenderer> (), true);
					}
				}
				amount_of_keywords++;
			}
			
			if (card_component.get_keyword (CardDatabase.keyword.DRAW)) {
				Transform keyword_text_transform = graphics_parent.Find ("keyword_text_parent_" + amount_of_keywords);
				BitmapFont bitmapfont = keyword_text_transform.gameObject.GetComponent<BitmapFont> ();
				bitmapfont.print ("+" + card_component.get_draw_amout () + " DRAW");

				for (int i = 0; i < keyword_text_transform.childCount; i++) {
					if (keyword_text_transform.GetChild (i).gameObject.activeInHierarchy) {
						add_sprite_to_sorting_list (keyword_text_transform.GetChild (i).GetComponent<SpriteRenderer> (), true);
					}
				}
				amount_of_keywords++;
			}
			
			if (card_component.get_keyword (CardDatabase.keyword.CHAKRA)) {
				Transform keyword_text_transform = graphics_parent.Find ("keyword_text_parent_" + amount_of_keywords);
				BitmapFont bitmapfont = keyword_text_transform.gameObject.GetComponent<BitmapFont> ();
				bitmapfont.print ("+" + card_component.get_chakra_amount () + " CHAKRA");

				for (int i = 0; i < keyword_text_transform.childCount; i++) {
					if (keyword_text_transform.GetChild (i).gameObject.activeInHierarchy) {
						add_sprite_to_sorting_list (keyword_text_transform.GetChild (i).GetComponent<SpriteRenderer> (), true);
					}
				}
				amount_of_keywords++;
			}
		}
	}

	/// <summary>
	/// The shown number is the cost minus the discount, floored at 0 and used as an index into
	/// sprite_mananumber. For example, cost 3 with discount 1 shows sprite 2. Any discount tints
	/// the icon and the number green.
	/// </summary>
	public void set_mana_cost(int mana_cost_value, int synergy_discount){
		CardInterface card_component = gameObject.GetComponent<CardInterface>();
		card_component.set_manacost (mana_cost_value);

		Transform mana_transform = graphics_parent.Find ("mana_icon");
		SpriteRenderer sr = mana_transform.GetComponent<SpriteRenderer>();
		sr.sprite = sprite_manabackground [0];

		if (synergy_discount > 0) {
			sr.color = new Color (0.1f, 1f, 0.1f, 1f);
		} else {
			sr.color = new Color (1f, 1f, 1f, 1f);
		}

		bool should_be_added_to_sorting_list;
		should_be_added_to_sorting_list = false;
		// The flag becomes true when the renderer is already listed; only an unlisted renderer is
		// added, so repeated calls do not grow the list.
		for (int i=0;i<sprites_to_sort;i++){
			if (spriterenderer_to_sort[i] == sr) {
				should_be_added_to_sorting_list = true;
			}
		}
		if (!should_be_added_to_sorting_list) {
			add_sprite_to_sorting_list(sr, true);
		}

		Transform mana_number_transform = mana_transform.Find ("mana_number");
		sr = mana_number_transform.GetComponent<SpriteRenderer> ();
		int n;
		n = mana_cost_value - synergy_discount;
		if (n<0) {
			n = 0;
		}
		sr.sprite = sprite_mananumber [n];
		if (synergy_discount > 0) {
			sr.color = new Color (0.3f, 1f, 0.3f, 0.7f);
		} else {
			sr.color = new Color (1f, 1f, 1f, 1f);
		}

		should_be_added_to_sorting_list = false;
		for (int i=0;i<sprites_to_sort;i++){
			if (spriterenderer_to_sort[i] == sr) {
				should_be_added_to_sorting_list = true;
			}
		}
		if (!should_be_added_to_sorting_list) {
			add_sprite_to_sorting_list(sr, true);
		}
	}

	/// <summary>
	/// art needs five entries: art, left, right, top and bottom border. A negative entry leaves
	/// that slot empty. All five renderers belong to the front face.
	/// </summary>
	public void set_art_and_borders(int[] art) {

		SpriteRenderer sr;
		sr = graphics_parent.Find("art").GetComponent<SpriteRenderer>();
		if (art [0] >= 0) {
			sr.sprite = sprite_art [art [0]];
		} else {
			sr.sprite = null;
		}
		add_sprite_to_sorting_list(sr, true);

		sr = graphics_parent.Find("cardbackground").Find("border_left").GetComponent<SpriteRenderer>();
		if (art [1] >= 0) {
			sr.sprite = sprite_bordervertical [art [1]];
		} else {
			sr.sprite = null;
		}
		add_sprite_to_sorting_list(sr, true);

		sr = graphics_parent.Find("cardbackground").Find("border_right").GetComponent<SpriteRenderer>();
		if (art [2] >= 0) {
			sr.sprite = sprite_bordervertical [art [2]];
		} else {
			sr.sprite = null;
		}
		add_sprite_to_sorting_list(sr, true);

		sr = graphics_parent.Find("cardbackground").Find("border_top").GetComponent<SpriteRenderer>();
		if (art [3] >= 0) {
			sr.sprite = sprite_borderhorizontal [art [3]];
		} else {
			sr.sprite = null;
		}
		add_sprite_to_sorting_list(sr, true);

		sr = graphics_parent.Find("cardbackground").Find("border_bottom").GetComponent<SpriteRenderer>();
		if (art [4] >= 0) {
			sr.sprite = sprite_borderhorizontal [art [4]];
		} else {
			sr.sprite = null;
		}
		add_sprite_to_sorting_list(sr, true);
	}

	/// <summary>
	/// rarity is used directly as an index into sprite_rarity and is also stored on CardInterface.
	/// </summary>
	public void set_rarity(int rarity) {
		SpriteRenderer sr;
		sr = graphics_parent.Find("rarity").GetComponent<SpriteRenderer>();
		sr.sprite = sprite_rarity[rarity];
		add_sprite_to_sorting_list(sr, true);

		
		CardInterface card_component = gameObject.GetComponent<CardInterface>();
		card_component.set_rarity (rarity);
	}


	/// <summary>
	/// Forces a face check and a sprite refresh, even when the visible face has not changed since
	/// the last frame.
	/// </summary>
	public void update_front_or_backside(){
		check_front_or_backside_visible ();
		update_front_or_backside_visible ();
	}

	void add_sprite_to_sorting_list(SpriteRenderer sprite_renderer, bool on_frontside){
		bool foundRepeat = false;
		// An already listed renderer is left as it is, including its stored sprite and starting
		// order.
		for (int i=0;i<sprites_to_sort;i++){
			if (spriterenderer_to_sort[i] == sprite_renderer){
				foundRepeat = true;
			}
		}
		if (!foundRepeat && sprites_to_sort < sprite_to_sort.Length) { // an index depends on the number of spriterenderers, so a check is necessary
			spriterenderer_to_sort [sprites_to_sort] = sprite_renderer;
			sprite_to_sort [sprites_to_sort] = sprite_renderer.sprite;
			// The current sortingOrder becomes the base for all later layering, so a renderer
			// should be registered before set_layer changes its order.
			sprite_sort_original_value [sprites_to_sort] = sprite_renderer.sortingOrder;
			sprite_sort_frontside [sprites_to_sort] = on_frontside;
			sprites_to_sort++;
		}
	}



	/// <summary>
	/// Layers above 29 are clamped to 29; smaller values are passed through unchanged.
	/// </summary>
	public void set_layer(int layer_number){
		if (graphics_parent == null) {
			graphics_parent = transform.Find ("graphics_parent");
		}
		layer = layer_number;
		if (layer > CARDLAYERS_IN_SCENE - 1) {
			layer = CARDLAYERS_IN_SCENE - 1;
		}
		set_sprite_sorting_layers(layer);
	}

	public void set_layer_in_front_of_ui(int layer_number){
		layer = layer_number;
		set_sprite_sorting_layers(layer);
		AUTOMATIC_LAYERING = false;
	}

	void set_sprite_sorting_layers(int cardlayer){
		if (AUTOMATIC_LAYERING) {
	
			for (int i = 0; i < sprites_to_sort; i++) {
				int value;
				// Example: a sprite with original order 1 on layer 3 gets 1 + 150 − 20 = 131.
				value = sprite_sort_original_value [i] + CARDSPRITE_BASE_LAYER + CARDLAYERS_IN_SCENE * LAYERS_IN_CARD - (cardlayer + 1) * LAYERS_IN_CARD;
				if (spriterenderer_to_sort [i] != null) {
					spriterenderer_to_sort [i].sortingOrder = value;
				}
			}
			last_visualized_layer = cardlayer;
		}
	}

	public int get_layer(){
		return layer;
	}



	public void start_moving(Vector3 target_position, Vector3 target_size, float target_rotation, int type, float move_time, float pre_delay){
		total_move_time = move_time;
		// A pre-delay is stored as a negative timer, so the card holds still until the timer
		// reaches 0. The instant types ignore both the delay and the duration.
		move_timer = -pre_delay;
		moving = true;
		movetype = type;
		if (movetype == (BACK_INSTANT) || movetype == (FRONT_INSTANT)) {
			move_timer = 0;
			total_move_time = 0;
		}
		move_parent_start_position = transform.position;
		move_parent_end_position = target_position;
		move_parent_start_size = transform.localScale;
		move_parent_start_rotation = transform.localRotation.eulerAngles.z;
		move_parent_end_size = target_size;
		move_parent_end_rotation = target_rotation;
		move_start_rotation = graphics_parent.localRotation.eulerAngles;

		// Shifts the start angle so the card turns the short way. For example, start 350 and end
		// 10 give a difference of −340, so the start becomes −10 and the turn is 20 degrees.
		if (move_parent_end_rotation - move_parent_start_rotation < -180) {
			move_parent_start_rotation -= 360;
		}
		if (move_parent_end_rotation - move_parent_start_rotation > 180) {
			move_parent_start_rotation += 360;
		}

		following_target = false;
		target = null;

		// Applies the first frame immediately and refreshes the faces, so an instant move takes
		// effect before the next Update.
		update_moving ();
		check_front_or_backside_visible();
		update_front_or_backside_visible();
	}

	public void set_follow_target(Transform targettransform){
		following_target = true;
		target = targettransform;
		if (targettransform == null) {
			following_target = false;
		}
	}

	void update_moving () {
		float height;
		height = 2.5f;

		if (moving) {
			bool first_movement;
			first_movement = false;
			// The sound plays once, on the frame the timer crosses from negative to zero or more.
			// A move started without a pre-delay begins at 0 and plays nothing.
			if (move_timer < 0) {
				first_movement = true;
			}
			move_timer += Time.deltaTime;
			if (play_sound != null) {
				if (move_timer >= 0) {
					if (first_movement) {
						play_sound.playOnce(0);
					}
				}
			}
			// When the move ends, the timer is set to the full duration and t stays 1, so the card
			// lands exactly on the target values.
			if (move_timer >= total_move_time || movetype == BACK_INSTANT || movetype == FRONT_INSTANT){
				moving = false;
				move_timer = total_move_time;
			}
			float t;
			t = 1f;
			if (moving && total_move_time > 0) {
				t = move_timer / total_move_time;
			}
			if (t < 0) {
				t = 0;
			}
			if (t > 1) {
				t = 1;
			}
			transform.localScale = move_parent_start_size * (1 - t) + move_parent_end_size * t;
			transform.localRotation = Quaternion.Euler (0, 0, (1 - t) * move_parent_start_rotation + t * move_parent_end_rotation);
			transform.position = move_parent_start_position * (1 - t) + move_parent_end_position * t;
			if (movetype == BACK_INSTANT || movetype == FRONT_INSTANT || movetype == FRONT_TO_FRONT_LINEAR) {
				height = 0;
			}
			float height_current; 
			// sin(t·π) is 0 at both ends and 1 halfway through, so the graphics rise 2.5 units
			// toward negative z at mid-move. The instant and linear types stay flat.
			height_current = Mathf.Sin (t * 3.14159f);
			graphics_parent.localPosition = new Vector3 (0, 0, -height_current * height);

			int target_layer;
			// A moving card uses a negative layer: −1 at the ends and −11 at the peak. That gives
			// offsets of 150 to 200, above the 145 of resting layer 0, so jumping cards draw over
			// resting ones.
			target_layer = -(int)(height_current * CARDLAYERS_IN_JUMP) - 1;
			if (moving && target_layer != last_visualized_layer) {
				set_sprite_sorting_layers (target_layer);
			} else if (!moving) {
				set_sprite_sorting_layers(layer);
			}

			Vector3 offsetrotation;
			offsetrotation = new Vector3 (0, 0, 0);
			if (movetype == BACK_INSTANT){
				graphics_parent.localRotation = Quaternion.Euler (0, 180, 0);
			}
			if (movetype == FRONT_INSTANT){
				graphics_parent.localRotation = Quaternion.Euler (0, 0, 0);
			}

			// The spin direction follows horizontal travel: moving right turns toward negative y.
			// A full 360-degree turn ends face up again, while a 180-degree turn ends on the other
			// face.
			if (movetype == FRONT_TO_FRONT_HORIZONTALJUMP) {
				if (move_parent_start_position.x < move_parent_end_position.x ) {
					graphics_parent.localRotation = Quaternion.Euler (offsetrotation.x, offsetrotation.y - t * 360, offsetrotation.z);
				} else {
					graphics_parent.localRotation = Quaternion.Euler (offsetrotation.x, offsetrotation.y + t * 360, offsetrotation.z);
				}
			} else if (movetype == FRONT_TO_BACK_HORIZONTALJUMP) {
				if (move_parent_start_position.x < move_parent_end_position.x) {
					graphics_parent.localRotation = Quaternion.Euler (offsetrotation.x, offsetrotation.y - t * 180, offsetrotation.z);
				} else {
					graphics_parent.localRotation = Quaternion.Euler (offsetrotation.x, offsetrotation.y + t * 180, offsetrotation.z);
				}
			} else if (movetype == BACK_TO_FRONT_HORIZONTALJUMP) {
				if (move_parent_start_position.x < move_parent_end_position.x) {
					graphics_parent.localRotation = Quaternion.Euler (offsetrotation.x, 180 + offsetrotation.y - t * 180, offsetrotation.z);
				} else {
					graphics_parent.localRotation = Quaternion.Euler (offsetrotation.x, 180 + offsetrotation.y + t * 180, offsetrotation.z);
				} 
			} else if (movetype == FRONT_TO_FRONT_LINEAR) {
				graphics_parent.localRotation = Quaternion.Euler (offsetrotation.x, offsetrotation.y, offsetrotation.z);
				
			}
		} else {
			graphics_parent.localPosition = new Vector3(0,0,0);
			graphics_parent.localRotation = Quaternion.Euler (0, 0, 0);
		}
	}
}
