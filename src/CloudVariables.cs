using UnityEngine;

/// <summary>
/// The save data. Every value is static; the component on GameManager only marks that it exists.
/// get_importantvalues_array gives everything as one int array in this order: the values (GOLD
/// ...), the level stars (stage by stage, levels 1-20), the decks (20 slots each), then the pool
/// (POOL_SIZE slots, the first CARDS_IN_POOL of them used).
/// </summary>
public class CloudVariables : MonoBehaviour
{
	public enum Logic { FALSE, TRUE }

	// Keys for get_value and set_value.
	public const int GOLD = 0;
	public const int CARDS_IN_POOL = 1;
	public const int UNOPENED_CARDPACKS = 2;
	public const int CONCECUTIVE_CARDPACK_PURCHASES = 3;
	public const int DAYNUMBER_OF_LAST_LOGIN_BONUS = 4;
	public const int LOGIN_BONUS_USABLE = 5;
	public const int UNDERWORLD_SEED = 6;
	public const int UNDERWORLD_WINS = 7;
	public const int UNDERWORLD_LOSSES = 8;
	private const int NUMBER_OF_VALUES = 9;

	// Stage numbers 0-49 as LevelUnlocker accepts them (49 is the underworld), levels 1-20.
	private const int NUMBER_OF_STAGES = 50;
	private const int LEVELS_PER_STAGE = 20;
	private const int NUMBER_OF_DECKS = 1;
	private const int DECK_SIZE = 20;
	// Room for every card at its copy limit (258 with the current catalogue) and some more.
	private const int POOL_SIZE = 300;
	private const int SAVE_LENGTH = NUMBER_OF_VALUES + NUMBER_OF_STAGES * LEVELS_PER_STAGE + NUMBER_OF_DECKS * DECK_SIZE + POOL_SIZE;

	// The 20 cards a new player plays the tutorial with; tutorial level 5 gives the same set to the pool.
	private static readonly int[] STARTER_DECK = new int[] { 26, 26, 22, 22, 12, 12, 12, 1, 1, 1, 5, 5, 5, 2, 2, 7, 7, 13, 13, 13 };
	// Gold for a card over its copy limit, by rarity 0-4 (CardPackOpener shows the same EXTRA amounts).
	private static readonly int[] DUPLICATE_GOLD = new int[] { 0, 5, 10, 25, 100 };

	public static int IS_DATA_INITIALIZED = 0;
	public static bool ILLEGAL_DECK = false;
	public static bool ILLEGAL_POOL = false;

	private static int[] values;
	private static int[,] level_stars;
	private static int[,] decks;
	private static int[] pool;

	static CloudVariables()
	{
		reset_values();
	}

	public static int get_value(int key)
	{
		return values[key];
	}

	public static void set_value(int key, int value)
	{
		values[key] = value;
	}

	/// <summary>
	/// Set by GooglePlayServicesManager once the save has been loaded or written.
	/// </summary>
	public static void data_initialized()
	{
		IS_DATA_INITIALIZED = 1;
	}

	// Levels outside 1-20 or stages outside 0-49 have no stars and keep none.
	public static int get_level_stars(int stage, int level)
	{
		if (stage < 0 || stage >= NUMBER_OF_STAGES || level < 1 || level > LEVELS_PER_STAGE)
		{
			return 0;
		}
		return level_stars[stage, level - 1];
	}

	public static void set_level_stars(int stage, int level, int stars)
	{
		if (stage < 0 || stage >= NUMBER_OF_STAGES || level < 1 || level > LEVELS_PER_STAGE)
		{
			Debug.Log("CloudVariables: ERROR! no stars for stage " + stage + " level " + level);
			return;
		}
		level_stars[stage, level - 1] = stars;
	}

	/// <summary>
	/// How many levels of the stage, counted from level 1, have at least one star.
	/// </summary>
	public static int get_levels_passed(int stage)
	{
		int passed = 0;
		while (passed < LEVELS_PER_STAGE && get_level_stars(stage, passed + 1) >= 1)
		{
			passed++;
		}
		return passed;
	}

	public static int get_deck(int deck, int slot)
	{
		return decks[deck, slot];
	}

	public static void set_deck(int deck, int slot, int card)
	{
		decks[deck, slot] = card;
	}

	public static int get_pool(int index)
	{
		return pool[index];
	}

	public static int get_pool_card_amount()
	{
		return values[CARDS_IN_POOL];
	}

	/// <summary>
	/// True when the pool has room for amount more cards.
	/// </summary>
	public static bool check_pool_size_availability(int amount)
	{
		return values[CARDS_IN_POOL] + amount <= POOL_SIZE;
	}

	// Common, rare and epic (and the basic rarity 0) x 3, legendary x 1, as NoticeScript tells.
	private static int copy_limit(int card)
	{
		return CardDatabase.get_card_rarity(card) == 4 ? 1 : 3;
	}

	private static int copies_in_pool(int card)
	{
		int count = 0;
		for (int i = 0; i < values[CARDS_IN_POOL]; i++)
		{
			if (pool[i] == card)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Adds each card to the pool unless the pool already holds its copy limit; such a card gives
	/// gold by its rarity instead. added[i] tells whether cards[i] went to the pool. Returns true
	/// when every card was added.
	/// </summary>
	public static bool add_to_pool(int[] cards, ref bool[] added)
	{
		added = new bool[cards.Length];
		bool all_added = true;
		for (int i = 0; i < cards.Length; i++)
		{
			if (copies_in_pool(cards[i]) >= copy_limit(cards[i]))
			{
				int gold = DUPLICATE_GOLD[CardDatabase.get_card_rarity(cards[i])];
				values[GOLD] += gold;
				Debug.Log("CloudVariables: card " + cards[i] + " is over its copy limit, +" + gold + " gold instead");
				all_added = false;
			}
			else
			{
				pool[values[CARDS_IN_POOL]] = cards[i];
				values[CARDS_IN_POOL]++;
				added[i] = true;
			}
		}
		return all_added;
	}

	public static int[] get_importantvalues_array(string who)
	{
		Debug.Log("CloudVariables: get_importantvalues_array caller=" + who);
		int[] arr = new int[SAVE_LENGTH];
		int n = 0;
		for (int i = 0; i < NUMBER_OF_VALUES; i++)
		{
			arr[n++] = values[i];
		}
		for (int s = 0; s < NUMBER_OF_STAGES; s++)
		{
			for (int l = 0; l < LEVELS_PER_STAGE; l++)
			{
				arr[n++] = level_stars[s, l];
			}
		}
		for (int d = 0; d < NUMBER_OF_DECKS; d++)
		{
			for (int i = 0; i < DECK_SIZE; i++)
			{
				arr[n++] = decks[d, i];
			}
		}
		for (int i = 0; i < POOL_SIZE; i++)
		{
			arr[n++] = pool[i];
		}
		return arr;
	}

	/// <summary>
	/// Takes every value from the array get_importantvalues_array made. An array of another length
	/// or pool count throws and changes nothing. Copies over the limits leave the pool
	/// (ILLEGAL_POOL), and a deck holding such a card is reset to the starter deck (ILLEGAL_DECK).
	/// </summary>
	public static void set_importantvalues_array(int[] arr, string who)
	{
		Debug.Log("CloudVariables: set_importantvalues_array caller=" + who);
		if (arr.Length != SAVE_LENGTH || arr[CARDS_IN_POOL] < 0 || arr[CARDS_IN_POOL] > POOL_SIZE)
		{
			throw new System.ArgumentException("CloudVariables: save data of length " + arr.Length + " does not fit");
		}
		int n = 0;
		for (int i = 0; i < NUMBER_OF_VALUES; i++)
		{
			values[i] = arr[n++];
		}
		for (int s = 0; s < NUMBER_OF_STAGES; s++)
		{
			for (int l = 0; l < LEVELS_PER_STAGE; l++)
			{
				level_stars[s, l] = arr[n++];
			}
		}
		for (int d = 0; d < NUMBER_OF_DECKS; d++)
		{
			for (int i = 0; i < DECK_SIZE; i++)
			{
				decks[d, i] = arr[n++];
			}
		}
		for (int i = 0; i < POOL_SIZE; i++)
		{
			pool[i] = arr[n++];
		}
		remove_illegal_copies();
	}

	private static void remove_illegal_copies()
	{
		int amount = values[CARDS_IN_POOL];
		int[] old_pool = new int[amount];
		System.Array.Copy(pool, old_pool, amount);
		System.Collections.Generic.List<int> removed = new System.Collections.Generic.List<int>();
		values[CARDS_IN_POOL] = 0;
		for (int i = 0; i < amount; i++)
		{
			if (copies_in_pool(old_pool[i]) < copy_limit(old_pool[i]))
			{
				pool[values[CARDS_IN_POOL]] = old_pool[i];
				values[CARDS_IN_POOL]++;
			}
			else if (!removed.Contains(old_pool[i]))
			{
				removed.Add(old_pool[i]);
			}
		}
		for (int i = values[CARDS_IN_POOL]; i < POOL_SIZE; i++)
		{
			pool[i] = 0;
		}
		if (removed.Count == 0)
		{
			return;
		}
		ILLEGAL_POOL = true;
		Debug.Log("CloudVariables: removed copies over the limit of cards " + string.Join(",", removed));
		for (int d = 0; d < NUMBER_OF_DECKS; d++)
		{
			bool illegal = false;
			for (int i = 0; i < DECK_SIZE; i++)
			{
				illegal = illegal || removed.Contains(decks[d, i]);
			}
			if (illegal)
			{
				ILLEGAL_DECK = true;
				for (int i = 0; i < DECK_SIZE; i++)
				{
					decks[d, i] = STARTER_DECK[i];
				}
			}
		}
	}

	/// <summary>
	/// Back to a new player's values: no gold, stars or pool, the starter deck, not yet initialized.
	/// who only labels the log line.
	/// </summary>
	public static void erase_all_data(string who)
	{
		Debug.Log("CloudVariables: erasing all data, caller=" + who);
		reset_values();
	}

	private static void reset_values()
	{
		values = new int[NUMBER_OF_VALUES];
		level_stars = new int[NUMBER_OF_STAGES, LEVELS_PER_STAGE];
		decks = new int[NUMBER_OF_DECKS, DECK_SIZE];
		pool = new int[POOL_SIZE];
		for (int d = 0; d < NUMBER_OF_DECKS; d++)
		{
			for (int i = 0; i < DECK_SIZE; i++)
			{
				decks[d, i] = STARTER_DECK[i];
			}
		}
		IS_DATA_INITIALIZED = 0;
		ILLEGAL_DECK = false;
		ILLEGAL_POOL = false;
	}
}
