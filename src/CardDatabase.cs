/*
 * Holds a fixed list of cards written out in code and supplies one card at a time, either to a
 * CardVisualizer or to callers that need a single value. Every lookup goes through get_card_data.
 * That method resets the shared static fields with empty_card, then walks the whole list, raising
 * a counter once per entry and loading the entry whose position equals the requested index. Public
 * helpers read those static fields right after that call, so each lookup overwrites the values
 * left by the one before. The same walk is also used to measure the list size, to pick a random
 * card of a given rarity and to print rarity statistics to the Unity console.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour, but every field and every public method is static. Callers use the
/// class name and need no component reference; only Start runs per instance.
/// </summary>
public class CardDatabase : MonoBehaviour
{
//card data
	
	private static string card_name;
	private static int card_kanji_index;
	/// <summary>
	/// Rarity tier, 0 to 4 in the entries. get_random_card_with_rarity rejects other values and
	/// show_card_statistics uses the value as an array index, so a new entry must stay inside that
	/// range.
	/// </summary>
	private static int Rarity;
	/// <summary>
	/// Base cost handed to the visualizer. empty_card sets it to 1, so an index that matches no
	/// entry reports a cost of 1.
	/// </summary>
	private static int mana_cost;
	/// <summary>
	/// One 5 by 5 array reused by every lookup, indexed [x, y]: x is the character position within
	/// a row string and y is the row. parse_grid fills it with codes 0 to 3 and empty_card zeroes
	/// it in place. The same instance passed to set_grid is therefore rewritten on the next lookup.
	/// </summary>
	private static int[,] card_grid= new int[5, 5];

	/// <summary>
	/// Numeric values follow declaration order, as the trailing comments show. NONE is 0, which is
	/// also the default value of a freshly allocated keyword array; that is why unused keyword
	/// slots read as NONE.
	/// </summary>
	public enum keyword
	{
		NONE, //0
		GHOST, //1
		GUARDBREAK,//2
		LIFESTEAL,//3
		BLOCK, //4
		DRAW, //5
		SCRAMBLE, //6
		MIRROR, //7
		CHAKRA,//8
		SYNERGY,//9
	}
	/// <summary>
	/// Amounts passed to set_keywords together with the keyword array. Each entry sets all three,
	/// and empty_card resets them to 0.
	/// </summary>
	private static int block_amount;
	private static int chakra_amount;
	private static int draw_amount;
	/// <summary>
	/// Up to three keywords per card. empty_card allocates a new three-slot array on every lookup,
	/// so any slot an entry leaves unset is NONE and nothing carries over from the previous card.
	/// An entry that wrote keywords[3] would throw IndexOutOfRangeException.
	/// </summary>
	private static keyword[] keywords;
	/// <summary>
	/// Passed unchanged to set_backgrounds. In the entries, cardbackground is 1 on the cards whose
	/// grid holds only the 'x' cell and 0 on the rest, and backbackground is always 0.
	/// </summary>
	private static int cardbackground;
	private static int backbackground;
	/// <summary>
	/// Five ints passed as they are to set_art_and_borders. Entries put their value in slot 0 and
	/// -1 in slots 1 to 4, while empty_card puts -1 in slot 0 and 0 in the others.
	/// </summary>
	private static int[] art;
	/// <summary>
	/// Five row strings of five characters each. parse_grid reads grid[y][x] and turns the
	/// characters '-', 's', 'a' and 'x' into card_grid codes; show_card_statistics scans the same
	/// strings directly.
	/// </summary>
	private static string[] grid;

	/// <summary>
	/// Running position while get_card_data walks the list. After a full walk it is one past the
	/// last entry, and getDatabaseCount relies on that.
	/// </summary>
	private static int cardcount = 0;

	/// <summary>
	/// Resets the shared record to the empty card when the component starts. The static methods
	/// reach empty_card themselves through get_card_data, so they do not depend on this having run.
	/// </summary>
	void Start()
    {
		
		empty_card();
	}
	
	
	
//main public funtion
	
    public static void set_card_visuals(CardVisualizer visualizer, int card_index)
    {
		// Loads the card, then pushes each part of it to the visualizer. The grid-and-cost step
		// reloads the same index, which leaves the static fields on that same card, so the
		// keyword, background, art and rarity calls after it still read the right values. The
		// synergy discount is fixed at 0 here. An index outside 1 to getDatabaseCount() leaves the
		// empty card, so the title becomes an empty string.
		get_card_data(card_index);
		
		//set name
		visualizer.set_title(card_name);
		
		//set grid
		
		//set cost
		set_card_grid_and_mana(visualizer,card_index, 0);
		
		
		
		//set keywords
		visualizer.set_keywords(keywords, block_amount, chakra_amount, draw_amount);
		
		
		//set backgrounds
		visualizer.set_backgrounds(cardbackground, backbackground);
		
		
		
		//set art
		visualizer.set_art_and_borders(art);
		
		//set rarity
		visualizer.set_rarity(Rarity);
		
		
		//set side to front
		visualizer.update_front_or_backside();
		
	}
	
	
	/// <summary>
	/// Redraws only the grid and the cost, with a caller-supplied discount that is forwarded
	/// untouched to set_mana_cost. It reloads the card itself, so it does not need set_card_visuals
	/// to run first.
	/// </summary>
	public static void set_card_grid_and_mana(CardVisualizer visualizer, int card_index, int synergy_discount)
    {
		// parse_grid must come after this call, because it reads the grid strings this call has
		// just assigned.
		get_card_data(card_index);
		// Converts grid into card_grid before set_grid reads it. Without this step the visualizer
		// would receive the zeros left by empty_card.
		parse_grid();
		visualizer.set_grid(card_grid);
		visualizer.set_mana_cost(mana_cost, synergy_discount);
	}
	
	
	
	
	/// <summary>
	/// Maps each grid character to a code: '-' to 0, 's' to 1, 'a' to 2, 'x' to 3. Any other
	/// character leaves the cell as empty_card left it, which is 0. Example: row 1 of Step is
	/// "--s--", so y = 1 and x = 2 set card_grid[2, 1] = 1. It needs five rows of at least five
	/// characters each, or the indexing throws IndexOutOfRangeException.
	/// </summary>
	private static void parse_grid()
    {
		for (int y = 0; y < 5; y++)
        {
			// y picks the row string and x the character within it, and the code is stored at
			// card_grid[x, y], so the first index of card_grid is the column.
			string row = grid[y];
			for (int x = 0; x < 5; x++)
            {
				
				// The four checks are independent ifs, not else-ifs, but at most one can match a
				// given character, so the order does not affect the result.
				if (row[x]== '-')
				{
					card_grid[x, y] = 0;
				}
				if (row[x] == 's')
				{
					card_grid[x, y] = 1;
				}
				if (row[x] == 'a')
				{
					card_grid[x, y] = 2;
				}
				if (row[x] == 'x')
				{
					card_grid[x, y] = 3;
				}
			}
		}
    }
	
	//CARD LIST STARTS HERE
	
	 static void empty_card()
    {
		// Puts the shared record into a known default, so an entry only has to set the fields it
		// needs. An index that matches no entry still yields complete data: empty name, all '-'
		// grid, cost 1, rarity 1, zero amounts and three NONE keywords.
		card_name = string.Empty;
		card_kanji_index = 0;
		// Zeroes card_grid in place rather than allocating a new array; card_grid is never
		// reassigned after its declaration.
		for (int y = 0; y < 5; y++)
        {
			for (int x = 0; x < 5; x++)
            {
				card_grid[x, y] = 0;
            }
        }

		// Always assigned a fresh array, so parse_grid has five valid rows even when the requested
		// index matches no entry.
		grid = new string[5] {
			"-----",
			"-----",
			"-----",
			"-----",
			"-----"};

mana_cost = 1;
		// A new array on every call is what stops the previous card's keywords from leaking into a
		// card that sets fewer slots.
		keywords = new keyword[3];
		cardbackground = 0;
		backbackground = 0;
		Rarity = 1;
		block_amount = 0;
		chakra_amount = 0;
		draw_amount = 0;
		art = new int[5] {-1,0,0,0,0};
    }
	
	
	/// <summary>
	/// Walks every entry in order. Before each entry it compares index with cardcount, and after
	/// each entry it increments cardcount, so an entry's index is its position in the list counted
	/// from 1. It does not stop at a match, which is why cardcount always ends one past the last
	/// entry. Example: index 3 passes Step (1) and Dash (2) and loads Horse |. Inserting an entry
	/// shifts the index of every entry after it.
	/// </summary>
	private static void get_card_data(int index)
    {
		// Resets first, so any field an entry leaves untouched, such as the keyword slots of the
		// Firm cards, comes from the empty card rather than from the previous lookup.
		empty_card();
		// Indices start at 1. Index 0 and negative values match no entry, and getDatabaseCount
		// relies on that.
		cardcount = 1; //house keeping!

		
		////////////////////////Basic cards//////////////////////////

			if (index == cardcount)
			{
				card_name = "Step";
				Rarity = 0;
				card_kanji_index = 0;
				// Step's grid puts 's' at card_grid[2, 1] above 'x' at [2, 2]; every other cell is
				// 0.
				grid = new string[5]
				{ "-----",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 0;
				// Only slot 0 is set, so slots 1 and 2 stay NONE from empty_card.
				keywords[0] = keyword.SCRAMBLE;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
			

			if (index == cardcount)
			{
				card_name = "Dash";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"--s--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;;
				keywords[0] = keyword.SCRAMBLE;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		
		
			if (index == cardcount)
			{
				card_name = "Horse |";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"--ss-",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;;
				keywords[0] = keyword.MIRROR;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;


			if (index == cardcount)
			{
				card_name = "Horse ||";
				Rarity = 0;
				card_kanji_index = 0;
				// 'x' is at card_grid[2, 2], with 's' at [3, 2], [4, 2] and [4, 1]. Marks can sit
				// beside the 'x' as well as above it.
				grid = new string[5]
				{"-----",
				"----s",
				"--xss",
				"-----",
				"-----",};
				mana_cost = 2;;
				keywords[0] = keyword.MIRROR;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;
		
		
			if (index == cardcount)
			{
				card_name = "Strike";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 0;;
				keywords[0] = keyword.SCRAMBLE;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Swipe";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--aa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;;
				keywords[0] = keyword.MIRROR;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Pierce";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;;
				keywords[0] = keyword.SCRAMBLE;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Cleave";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;;
				keywords[0] = keyword.SCRAMBLE;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Flank";
				Rarity = 0;
				card_kanji_index = 0;
				// Mixes codes in one grid. The 'a' at [2, 1] becomes 2, and the two 's' at [3, 1]
				// and [3, 2] become 1.
				grid = new string[5]
				{"-----",
				"--as-",
				"--xs-",
				"-----",
				"-----",};
				mana_cost = 2;;
				keywords[0] = keyword.MIRROR;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Gouge";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;;
				keywords[0] = keyword.SCRAMBLE;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}
			cardcount++;
		
			if (index == cardcount)
			{
				card_name = "Lunge";
				Rarity = 0;
				card_kanji_index = 0;
				// Here 'x' sits one row lower, at card_grid[2, 3], which leaves three cells above
				// it in column 2.
				grid = new string[5]
				{"--a--",
				"--s--",
				"--s--",
				"--x--",
				"-----",};
				mana_cost = 2;;
				keywords[0] = keyword.SCRAMBLE;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}
			cardcount++;

		
			if (index == cardcount)
			{
				card_name = "Defend";
				Rarity = 0;
				card_kanji_index = 0;
				// Only the 'x' cell is marked, so parse_grid leaves a single 3 at card_grid[2, 2],
				// and show_card_statistics counts this card as neither.
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.BLOCK;
				cardbackground = 1;
				backbackground = 0;
				// 15 is handed to set_keywords together with BLOCK in slot 0; draw and chakra
				// amounts stay 0.
				block_amount = 15;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 5, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Gather Power";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.DRAW;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				// A draw amount of 2 paired with DRAW in slot 0.
				draw_amount = 2;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;


			if (index == cardcount)
			{
				card_name = "Meditate";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.CHAKRA;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 3;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;
		
			////////////////////////Firm cards//////////////////////////

			if (index == cardcount)
			{
				// Firm entries assign no keyword slot, so all three slots stay NONE from
				// empty_card.
				card_name = "Firm Step";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Firm Dash";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"--s--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Firm Strike";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Firm Pierce";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Firm Cleave";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Firm Gouge";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}
			cardcount++;
			

			if (index == cardcount)
			{
				card_name = "Firm Lunge";
				Rarity = 0;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--s--",
				"--x--",
				"-----",};
				mana_cost = 3;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}
			cardcount++;

			////////////////////////Eclipse cards//////////////////////////

			if (index == cardcount)
			{
				card_name = "Ghost Step";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.SCRAMBLE;
				// Two keywords fill slots 0 and 1 in order; slot 2 stays NONE.
				keywords[1] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Ghost Dash";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"--s--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Ghost Horse I";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"--ss-",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Ghost Horse II";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"----s",
				"--xss",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Mighty Strike";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Mighty Swipe";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--aa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Mighty Pierce";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Mighty Cleave";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Sure Strike";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Sure Pierce";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Sure Cleave";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 5;
				keywords[0] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Kunai";
				Rarity = 1;
				card_kanji_index = 0;
				// Row 1 is all '-', so the 'a' in row 0 becomes code 2 at card_grid[2, 0], with an
				// empty cell between it and the 'x' at [2, 2].
				grid = new string[5]
				{"--a--",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.SYNERGY;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 11, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Curve Kunai";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"--aa-",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.SYNERGY;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 11, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Piercing Kunai";
				Rarity = 1;
				card_kanji_index = 0;
				// 'x' is on row 3 here, so the two 'a' cells in column 2 sit two and three rows
				// above it with an empty row between.
				grid = new string[5]
				{"--a--",
				"--a--",
				"-----",
				"--x--",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.SYNERGY;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 11, -1, -1, -1, -1 };
			}
			cardcount++;
		
			if (index == cardcount)
			{
				card_name = "Kunai Volley";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-aaa-",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.SYNERGY;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 11, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Guard step";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.BLOCK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 10;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Guard Dash";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"--s--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.BLOCK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 10;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Guard Horse I";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"--ss-",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.BLOCK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 10;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Guard Horse II";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"----s",
				"--xss",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.BLOCK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 10;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Banshee Step";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Banshee Dash";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"--s--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Fortify";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.BLOCK;
				cardbackground = 1;
				backbackground = 0;
				// Same shape as Defend with a larger block amount, 20.
				block_amount = 20;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 5, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Inner Strenght";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 5;
				keywords[0] = keyword.DRAW;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 3;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Focus";
				Rarity = 1;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.CHAKRA;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 5;
				draw_amount = 0;
				art = new int[5] { 7, -1, -1, -1, -1 };
			}
			cardcount++;
		
		////////////////////////Spark cards//////////////////////////

			if (index == cardcount)
			{
				card_name = "Guard Meditate";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.BLOCK;
				// Two keywords paired with two non-zero amounts, block 15 and chakra 3;
				// set_keywords receives all of them in one call.
				keywords[1] = keyword.CHAKRA;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 15;
				chakra_amount = 3;
				draw_amount = 0;
				art = new int[5] { 7, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Inner Peace";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.BLOCK;
				keywords[1] = keyword.DRAW;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 15;
				chakra_amount = 0;
				draw_amount = 2;
				art = new int[5] { 7, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Charge Up";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				// The only keyword is SYNERGY in slot 0, and all three amounts are 0.
				keywords[0] = keyword.SYNERGY;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;


			if (index == cardcount)
			{
				card_name = "Ghost Gouge";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Ghost Lunge";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--s--",
				"--x--",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}

			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Cyclone";
				Rarity = 2;
				card_kanji_index = 0;
				// 'x' sits in the centre, card_grid[2, 2] = 3, and the eight cells around it
				// become 2.
				grid = new string[5]
				{"-----",
				"-aaa-",
				"-axa-",
				"-aaa-",
				"-----",};
				mana_cost = 6;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Synertation";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 5;
				keywords[0] =keyword.CHAKRA;
				keywords[1] = keyword.SYNERGY;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 3;
				draw_amount = 0;
				art = new int[5] { 7, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Bloody Strike";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.LIFESTEAL;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Bloody Swipe";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--aa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.LIFESTEAL;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Bloody Pierce";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.LIFESTEAL;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Bloody Cleave";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.LIFESTEAL;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Bloody Flank";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--as-",
				"--xs-",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.LIFESTEAL;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;
			

			if (index == cardcount)
			{
				card_name = "Bloody Gouge";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.LIFESTEAL;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}
			cardcount++;
			

			if (index == cardcount)
			{
				card_name = "Bloody Lunge";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--s--",
				"--x--",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.LIFESTEAL;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Ethereal Step";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.BLOCK;
				// Three keywords use all three slots; the array has no room for a fourth.
				keywords[2] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 5;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Ethereal Dash";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"--s--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.BLOCK;
				keywords[2] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 5;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Ethereal Horse I";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"--ss-",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 5;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.BLOCK;
				keywords[2] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 5;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Ethereal Horse II";
				Rarity = 2;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"----s",
				"--xss",
				"-----",
				"-----",};
				mana_cost = 5;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.BLOCK;
				keywords[2] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 5;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;
		


			if (index == cardcount)
			{
				card_name = "Kunai Rain";
				Rarity = 3;
				card_kanji_index = 0;
				// Rows 0 to 2 fill columns 1 to 3 with 'a', row 3 is empty, and the 'x' is on the
				// last row at card_grid[2, 4].
				grid = new string[5]
				{"-aaa-",
				"-aaa-",
				"-aaa-",
				"-----",
				"--x--",};
				mana_cost = 10;
				keywords[0] = keyword.SYNERGY;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Dynamo Step";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.SYNERGY;
				keywords[2] = keyword.DRAW;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 1;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Dynamo Dash";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"--s--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.SYNERGY;
				keywords[2] = keyword.DRAW;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 1;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Dynamo Horse |";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"--ss-",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.SYNERGY;
				keywords[2] = keyword.DRAW;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 1;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Dynamo Horse ||";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"----s",
				"--xss",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.SYNERGY;
				keywords[2] = keyword.DRAW;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 1;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Momentum Strike";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				// Cost 0 with chakra_amount 1 and CHAKRA in slot 1.
				mana_cost = 0;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.CHAKRA;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 1;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;


			if (index == cardcount)
			{
				card_name = "Chakra Swipe";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--aa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.CHAKRA;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 1;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Chakra Pierce";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--a--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.CHAKRA;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 1;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Chakra Cleave";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.CHAKRA;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 1;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;


			if (index == cardcount)
			{
				card_name = "Chakra Flank";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"--as-",
				"--xs-",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.CHAKRA;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 1;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;

			if (index == cardcount)
			{
				card_name = "Chakra Gouge";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.CHAKRA;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 1;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		
			if (index == cardcount)
			{
				card_name = "Chakra Lunge";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--s--",
				"--s--",
				"--x--",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.CHAKRA;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 1;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;


			if (index == cardcount)
			{
				card_name = "Accelerate";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 1;
				keywords[0] = keyword.SYNERGY;
				keywords[1] = keyword.DRAW;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 15;
				chakra_amount = 0;
				draw_amount = 2;
				art = new int[5] { 4, -1, -1, -1, -1 };
			}
			cardcount++;


			if (index == cardcount)
			{
				card_name = "Bloody Cyclone";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"-axa-",
				"-aaa-",
				"-----",};
				mana_cost = 8;
				keywords[0] = keyword.LIFESTEAL;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;


			if (index == cardcount)
			{
				card_name = "Tempo Cyclone";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"-axa-",
				"-aaa-",
				"-----",};
				mana_cost = 9;
				keywords[0] = keyword.SYNERGY;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Shadow Kunai";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 2;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.SYNERGY;
				keywords[2] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 11, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				// Lookups go by index only, so names need not be unique. This name also belongs to
				// an earlier rarity 1 entry, and get_random_card_with_rarity tells the two apart
				// by Rarity.
				card_name = "Curve Kunai";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"--aa-",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 3;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.SYNERGY;
				keywords[2] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 11, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Piercing Kunai";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"--a--",
				"--a--",
				"-----",
				"--x--",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.SYNERGY;
				keywords[2] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 11, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Shadow Kunai Volley";
				Rarity = 3;
				card_kanji_index = 0;
				grid = new string[5]
				{"-aaa-",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 5;
				keywords[0] = keyword.SCRAMBLE;
				keywords[1] = keyword.SYNERGY;
				keywords[2] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 11, -1, -1, -1, -1 };
			}
			cardcount++;

			////////////////////////Burning cards//////////////////////////
			

			if (index == cardcount)
			{
				card_name = "Blade Tsunami";
				Rarity = 4;
				card_kanji_index = 0;
				// Row 0 uses all five columns, so parse_grid reads every x from 0 to 4, and the
				// 'x' is at card_grid[2, 3].
				grid = new string[5]
				{"aaaaa",
				"-aaa-",
				"--a--",
				"--x--",
				"-----",};
				mana_cost = 7;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 8, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Shinigami's Hook |";
				Rarity = 4;
				card_kanji_index = 0;
				// Uses column 4, the rightmost; parse_grid writes it to card_grid[4, 0] and
				// card_grid[4, 1].
				grid = new string[5]
				{"--ssa",
				"--s-a",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.GHOST;
				keywords[2] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Shinigami's Hook ||";
				Rarity = 4;
				card_kanji_index = 0;
				// 'x' is at card_grid[2, 2], with every mark to its left in columns 0 and 1.
				grid = new string[5]
				{"aa---",
				"s----",
				"ssx--",
				"-----",
				"-----",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.GHOST;
				keywords[2] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Death Blossom";
				Rarity = 4;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-aaa-",
				"-axa-",
				"-aaa-",
				"-----",};
				mana_cost = 7;
				keywords[0] = keyword.LIFESTEAL;
				keywords[1] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 1, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Akai Orochi";
				Rarity = 4;
				card_kanji_index = 0;
				// 'x' is at card_grid[3, 4] on the bottom row, not the centre; parse_grid places
				// it wherever it appears.
				grid = new string[5]
				{"-aaa-",
				"---a-",
				"-aaa-",
				"-a---",
				"-aax-",};
				mana_cost = 4;
				keywords[0] = keyword.MIRROR;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 6, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Aoi Orochi";
				Rarity = 4;
				card_kanji_index = 0;
				// Same shape as the entry before but with 's' instead of 'a', so it parses to 1s
				// where that one has 2s.
				grid = new string[5]
				{"-sss-",
				"---s-",
				"-sss-",
				"-s---",
				"-ssx-",};
				mana_cost = 3;
				keywords[0] = keyword.MIRROR;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 9, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Yellow Flash";
				Rarity = 4;
				card_kanji_index = 0;
				// Four 's' cells fill column 2 above an 'x' on row 4.
				grid = new string[5]
				{"--s--",
				"--s--",
				"--s--",
				"--s--",
				"--x--",};
				mana_cost = 4;
				keywords[0] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Lotus Dance";
				Rarity = 4;
				card_kanji_index = 0;
				grid = new string[5]
				{"-asa-",
				"-asa-",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 7;
				keywords[0] = keyword.GHOST;
				keywords[1] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 2, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Overcharge";
				Rarity = 4;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				// Sets all three amounts and all three keyword slots.
				mana_cost = 10;
				keywords[0] = keyword.BLOCK;
				keywords[1] = keyword.CHAKRA;
				keywords[2] = keyword.DRAW;
				cardbackground = 1;
				backbackground = 0;
				block_amount = 20;
				chakra_amount = 5;
				draw_amount = 5;
				art = new int[5] { 7, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Invulnerable";
				Rarity = 4;
				card_kanji_index = 0;
				grid = new string[5]
				{"-----",
				"-----",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 5;
				keywords[0] = keyword.BLOCK;
				cardbackground = 1;
				backbackground = 0;
				// A block amount of 100 with BLOCK alone in slot 0.
				block_amount = 100;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 10, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Red Moon Slash";
				Rarity = 4;
				card_kanji_index = 0;
				grid = new string[5]
				{"-aa--",
				"-aa--",
				"--x--",
				"-----",
				"-----",};
				mana_cost = 5;
				keywords[0] = keyword.MIRROR;
				keywords[1] = keyword.GUARDBREAK;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 0, -1, -1, -1, -1 };
			}
			cardcount++;
		

			if (index == cardcount)
			{
				card_name = "Dynamic Entry";
				Rarity = 4;
				card_kanji_index = 0;
				grid = new string[5]
				{"--s--",
				"--s--",
				"--x--",
				"-----",
				"-----",};
				// Cost 0; set_mana_cost receives 0 together with whatever discount the caller
				// passes.
				mana_cost = 0;
				keywords[0] = keyword.GHOST;
				cardbackground = 0;
				backbackground = 0;
				block_amount = 0;
				chakra_amount = 0;
				draw_amount = 0;
				art = new int[5] { 3, -1, -1, -1, -1 };
			}
			// Last increment. With the list as written, cardcount ends at 95 here, so
			// getDatabaseCount returns 94.
			cardcount++;
		
	}
	
	//card count function
	public static int getDatabaseCount()
    {
		// Returns the number of entries. Passing -1 matches no entry, so the walk only counts, and
		// it also leaves the empty card in the static fields.
		get_card_data(-1);
		// After the walk cardcount is one past the last index, so subtracting 1 gives the highest
		// valid index. That equals the number of entries because indices run from 1.
		return cardcount -1;
	}

	
	/// <summary>
	/// Returns the index of a random card with the given rarity, or -1 after a console message. It
	/// runs get_card_data once to count the list and once more per entry to read Rarity, so a call
	/// performs total + 1 walks and leaves the last entry in the static fields.
	/// </summary>
	public static int get_random_card_with_rarity(int rarity_value)
    {
		if (rarity_value < 0 || rarity_value > 4)
        {
			Debug.Log("ERROR! CardDataBase: get_random_card_with_rarity(). invalid rarity value=" + rarity_value);
			return -1;
		}
		//first count how many cards are there with this rarity
		int total = getDatabaseCount();
		int card_count_with_this_rarity = 0;
		// Sized for the case where every card matches; only the first card_count_with_this_rarity
		// slots get filled.
		int[] card_indexes = new int[total];
		// Runs from 1 to total inclusive, matching how get_card_data numbers entries. With the
		// list as written, rarity 4 collects the twelve indices 83 to 94.
		for (int index = 1; index <= total; index++)
        {
			get_card_data(index);
			if (Rarity == rarity_value)
            {
				card_indexes[card_count_with_this_rarity] = index;
				card_count_with_this_rarity++;
			}
        }
		// Reached only when no entry uses a rarity that passed the range check; callers get -1 in
		// both error cases.
		if (card_count_with_this_rarity == 0)
        {
			Debug.Log("ERROR! CardDataBase: get_random_card_with_rarity(). there is no cards with rarity =" + rarity_value);
			return -1;
		}
		//now pick one
		int rnd = Random.Range(0, card_count_with_this_rarity);
		// Random.Range with int bounds excludes the upper bound, so rnd runs from 0 to
		// card_count_with_this_rarity - 1 and every matching card is equally likely. Example: 12
		// matches give rnd 0 to 11.
		return card_indexes[rnd];

	}
	
	/// <summary>
	/// Returns the keyword name in slot 0 followed by its description lines, 4 to 6 strings in all
	/// depending on the keyword. Callers must not assume a fixed length.
	/// </summary>
	public static string[] get_keyword_info(keyword word)
    {

		// NONE, and any value without a branch below, returns this single empty string.
		string[] info = new string[1] { string.Empty };
		if (word == keyword.GHOST)
		{
			info = new string[5] { "GHOST", "Movement with", "this card can", "move through", "shields." };
		}
		else if (word == keyword.GUARDBREAK)
		{
			info = new string[4] { "GUARDBREAK", "Attacks with this", "card pierce", "shields." };
		}
		else if (word == keyword.LIFESTEAL)
		{
			info = new string[5] { "LIFESTEAL", "You gain life", "for each enemy", "killed with", "this card." };
		}
		else if (word == keyword.SCRAMBLE)
		{
			info = new string[5] { "SCRAMBLE", "When this card", "is drawn, its", "direction is", "randomized." };
		}
		else if (word == keyword.MIRROR)
		{
			info = new string[5] { "MIRROR", "When this card", "is drawn, its", "facing is", "randomized." };
		}
		else if (word == keyword.CHAKRA)
		{
			info = new string[4] { "CHAKRA", "You gain extra", "chakra on your", "next turn." };
		}
		else if (word == keyword.DRAW)
		{
			info = new string[4] { "DRAW", "You draw extra", "cards on your", "next turn." };
		}
		else if (word == keyword.BLOCK)
		{
			info = new string[4] { "BLOCK", "You gain block,", "untill the start", "of your next turn" };
		}
		else if (word == keyword.SYNERGY)
		{
			info = new string[6] { "SYNERGY", "This card's", "chakracost is", "reduced for each", "card played this", "turn"};
			

		}

		return info;
	}

	
	/// <summary>
	/// Prints to the Unity console, for each rarity 0 to 4, how many entries exist and how their
	/// grids split by character. Only 's' is logged as move, only 'a' as attack, both as both, and
	/// neither as neither. Each card lands in exactly one of the four buckets, so the four counts
	/// for a rarity add up to its total. Loading every entry leaves the last one in the static
	/// fields.
	/// </summary>
	public static void show_card_statistics()
    {

		int total_number_of_cards = getDatabaseCount();
		// Highest rarity value; each array gets rarity_count + 1 slots so indices 0 to 4 are
		// valid. An entry with Rarity above 4 would throw at the index below.
		int rarity_count = 4;
		int[] number_of_cards_with_rarity = new int [rarity_count+1];
		int[] number_of_pure_move_cards = new int[rarity_count + 1];
		int[] number_of_pure_attack_cards = new int[rarity_count + 1];
		int[] number_of_mixed_cards = new int[rarity_count + 1];
		int[] number_of_neither_cards = new int[rarity_count + 1];

		for (int index = 1; index <= total_number_of_cards; index++)
		{
			get_card_data(index);
			// Rarity is used directly as the array index.
			number_of_cards_with_rarity[Rarity]++;
			bool has_move = false;
			bool has_attack = false;
			// The grid has five rows of five characters, so these nested loops visit all 25
			// characters; 'x' and '-' set neither flag. Example: Cyclone has only 'a' and 'x', so
			// it counts as attack, while Defend has only 'x' and counts as neither.
			for (int y = 0; y < 5; y++)
			{
				for (int x = 0; x < 5; x++)
                {
					if (grid[x][y] == 's')
                    {
						has_move = true;
                    }
					if (grid[x][y] == 'a')
					{
						has_attack = true;
					}
				}
			}
			// The four conditions cover every combination of the two flags exactly once, so one
			// bucket is always incremented.
			if (has_move == true && has_attack == false)
            {
				number_of_pure_move_cards[Rarity]++;
			}
			if (has_move == false && has_attack == true)
			{
				number_of_pure_attack_cards[Rarity]++;
			}
			if (has_move == true && has_attack == true)
			{
				number_of_mixed_cards[Rarity]++;
			}
			if (has_move == false && has_attack == false)
			{
				number_of_neither_cards[Rarity]++;
			}

		}
		Debug.Log("CARD STATISTICS: total number of cards="+total_number_of_cards);
		// The inclusive bound prints one line for each of the five rarities, including rarities
		// that have no entries.
		for (int index = 0; index <= rarity_count; index++)
        {
			Debug.Log("--> " + number_of_cards_with_rarity[index] + " * RARITY="+index + ".  type counts: move=" + number_of_pure_move_cards[index] + " attack=" + number_of_pure_attack_cards[index] + " both=" + number_of_mixed_cards[index] + " neither=" + number_of_neither_cards[index]);
		}
    }
	
	
	//this is how CardVisualizer checks the mana cost of any given card. (in order to see if the player can afford it.)
	//not good for performance..
	public static int get_card_mana_cost(int index)
    {
		// Performs a full walk per call and returns the base cost with no discount applied. An
		// index that matches no entry returns the empty card's cost, 1.
		get_card_data(index);
		return mana_cost;
    }
	
	//for card purchase menu
	public static int get_card_rarity(int index)
	{
		// An index that matches no entry returns 1 here, because empty_card sets Rarity to 1. This
		// value alone cannot tell a missing index from a rarity 1 card; compare the index against
		// getDatabaseCount for that.
		get_card_data(index);
		return Rarity;
	}
	
	
	
}
