/*
 * Grants tutorial card rewards. For stage 0 of levels 5 to 10 it adds cards to the CloudVariables
 * pool, also fills deck 0 for level 5, and then saves through GooglePlayServicesManager. Granted
 * cards are also recorded in a 30-slot list, which getNewCards returns as a trimmed copy and
 * clearNewCards resets.
 */
using UnityEngine;

public class TutorialCardRewardScript : MonoBehaviour
{
    /// <summary>
    /// Unused slots hold -1; only the first numberOfNewCards entries are meaningful.
    /// </summary>
    private int[] newCards;
    private int numberOfNewCards;
    GooglePlayServicesManager playServices;
    PlayerInfo playerInfo;

    void Start()
    {
        playServices = GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>();
        playerInfo = GameObject.Find("GameManager").GetComponent<PlayerInfo>();
        newCards = new int[30];
        clearNewCards();
    }

    public void clearNewCards()
    {
        for(int a = 0; a < 30; a++)
        {
            newCards[a] = -1;
        }
        numberOfNewCards = 0;
    }

    /// <summary>
    /// Callers must keep the total at 30 or fewer between clearNewCards calls, or the array write
    /// throws IndexOutOfRangeException; level 5 alone records 23.
    /// </summary>
    private void addToNewCards(int value)
    {
        newCards[numberOfNewCards] = value;
        numberOfNewCards++;
    }
    private void addFullSet(int cardNumber)
    {
        // Nothing is added or recorded when the pool lacks room for all three copies.
        if (CloudVariables.check_pool_size_availability(3))
        {
            int[] temp_arr = new int[3];
            for (int a = 0; a < 3; a++)
            {
                temp_arr[a] = cardNumber;
                addToNewCards(cardNumber);
            }
            //Adding full cards should never result in an error, because there's already a previous check that the specific card number doesn't exist
            {
                bool[] temp_bool = new bool[] { };
                // add_to_pool receives temp_bool by ref; only its false result is used here, to
                // log.
                if (CloudVariables.add_to_pool(temp_arr, ref temp_bool) == false)
                {
                    Debug.Log("TutorialCardRewardScript: One or more duplicates exist");
                }
            }

        }
        else Debug.Log("TutorialCardRewardScript: ERROR! Not enough space in pool to add cards!");
    }

    public int[] getNewCards()
    {
        // Returns a new array, so callers can keep it after clearNewCards; for example, after
        // level 6 it holds 3,3,3,4,4,4.
        int[] temp_cards = new int[numberOfNewCards];
        for(int a = 0; a < numberOfNewCards; a++)
        {
            temp_cards[a] = newCards[a];
        }
        return temp_cards;
    }

    public void addTutorialLevelRewards(int level, int stage)
    {
        // Only stage 0 grants rewards or saves; any other stage returns without changes.
        if(stage == 0)
        {
            Debug.Log("++++++++  addTutorialLevelRewards: KENTTÄ " + level);

            switch (level)
            {
                // Levels 1 to 4 grant nothing but still reach the save below.
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:

                    int[] fullcards = new int[] { 26, 26, 22, 22, 12, 12, 12, 1, 1, 1, 5, 5, 5, 2, 2, 7, 7, 13, 13, 13 };
                    int[] normalcards = new int[] { 2, 7 };
                    // Space for all 22 pool entries is checked in one call, so a lack of space
                    // skips both arrays and the deck writes.
                    if (CloudVariables.check_pool_size_availability(2 + 20)) // 2 normal cards and 20 full set cards are added to the pool
					{
                        bool[] temp_bool = new bool[] { };
                        if (CloudVariables.add_to_pool(normalcards, ref temp_bool) == false)
                        {
                            Debug.Log("TutorialCardRewardScript: One or more duplicates exist");
                        }
                        bool[] temp_bool2 = new bool[] { };
                        if (CloudVariables.add_to_pool(fullcards, ref temp_bool) == false)
                        {
                            Debug.Log("TutorialCardRewardScript: One or more duplicates exist");
                        }
						// The 20 full-set cards fill deck 0 slots 0-19 in array order and are
						// recorded as new.
						for (int i = 0; i < fullcards.Length; i++)
						{
							CloudVariables.set_deck(0, i, fullcards[i]);
							addToNewCards(fullcards[i]);
						} 
					}
                    else Debug.Log("TutorialCardRewardScript: ERROR! Not enough space in pool to add cards!");

                    // This runs even when the pool check failed: deck 0 is selected and cards 2, 7
                    // and 26 are recorded, giving 23 entries when the pool had room.
                    playerInfo.setDeck(0);
                    addToNewCards(2);
                    addToNewCards(7);
                    addToNewCards(26);
                    break;
                case 6:
                    addFullSet(3); //+3
                    addFullSet(4); //Should be +6
                    break;
                case 7:
                    addFullSet(6); //Should be +9
                    addFullSet(8); //Should be +12
                    break;
                case 8:
                    addFullSet(9); //Should be +15
                    addFullSet(10); //Should be +18
                    addFullSet(11); //Should be +21
                    break;
                case 9:
                    addFullSet(15); //Should be +24
                    addFullSet(16); //Should be +27
                    addFullSet(17); //Should be +30
                    addFullSet(18); //Should be +33
                    addFullSet(19); //Should be +36
                    break;
                case 10:
                    addFullSet(20); //Should be +39
                    addFullSet(21); // Should be +42
                    addFullSet(14); // Should be +45
                    break;
            }
            // Saves once after any stage-0 call, including levels with no reward and levels
            // outside 1-10.
            playServices.SaveData();
        }
    }
}
