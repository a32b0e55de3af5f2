using UnityEngine;

public class CardpackContentScript : MonoBehaviour
{
    //Chances for the rarities to be in the pack
    private float UNIQUE_CHANCE = 0.05f; //5%
    private float EPIC_CHANCE =   0.055f;
    private float RARE_CHANCE =  0.16f;

    /// <summary>
    /// Rarity codes used here: 4 unique, 3 epic, 2 rare, 1 common. The unique roll happens once and
    /// the epic roll four times, so only the filler loop is guaranteed to stop at five cards.
    /// </summary>
    private int[] CardpackRarityGenerator(int packNumber)
    {
        int[] cardsInPack = new int[5];
        int currentCard = 0;
        Debug.Log("cardsInPack" + currentCard);
        // Rolls fall in 0.01 to 1, so each chance here is slightly above its face value. For
        // example, 0.05 is hit with about 0.04 / 0.99 ≈ 4%.
        if (Random.Range(0.01f,1) <= UNIQUE_CHANCE)
        {
            Debug.Log("added unique");
            cardsInPack[currentCard] = 4; // Unique card
            currentCard++;
            Debug.Log("cardsInPack" + currentCard);
        }
        for (int i = 0; i < 4; i++)
        {
            if (Random.Range(0.01f, 1) <= EPIC_CHANCE)
            {
                Debug.Log("added rare");
                cardsInPack[currentCard] = 3; // Epic card
                currentCard++;
                Debug.Log("cardsInPack" +currentCard);
            }
        }
        // Pack 2 guarantees an epic, and every other pack guarantees a rare, as long as a slot is
        // still free.
        if (currentCard != 5)
        {
            if (packNumber == 2) //Add an epic on a higher fame pack
            {
                Debug.Log("added Epic");
                cardsInPack[currentCard] = 3; //Epic card
                currentCard++;
                Debug.Log("cardsInPack" +currentCard);
            }
            else //Guarantee 1 rare card
            {
                Debug.Log("added uncommon");
                cardsInPack[currentCard] = 2; // Rare card
                currentCard++;
                Debug.Log("cardsInPack" + currentCard);
            }

            if (currentCard != 5)
            {
                //Fill the remaining spots with rare or common cards
                for (int i = 0; i < 6; i++)
                {
                    if (Random.Range(0.01f,1) <= RARE_CHANCE)
                    {
                        Debug.Log("added uncommon");
                        cardsInPack[currentCard] = 2; // Rare card
                        currentCard++;
                        Debug.Log("cardsInPack" + currentCard);
                    }
                    else
                    {
                        Debug.Log("added common");
                        cardsInPack[currentCard] = 1; // Common card
                        currentCard++;
                        Debug.Log("cardsInPack" + currentCard);
                    }
                    if (currentCard == 5)
                    {
                        break;
                    }
                }
            }
        }
        // Slots past currentCard stay 0, which is not a rarity code used above.
        for (int i = 0; i < currentCard; i++)
        {
            Debug.Log(cardsInPack[i]);
        }
        return cardsInPack; //this returns all the card rarities in the pack (not the exact cards, only rarity)
    }

    private int[] CardPackContent(int[] cardRarityArray)
    {
        // This assumes the rarity array holds five entries.
        int[] outArray = new int[5];
        for (int i = 0; i < cardRarityArray.Length; i++)
        {

            outArray[i] = CardDatabase.get_random_card_with_rarity(cardRarityArray[i]); //this picks a random card for each position using the rarity generator as a template

        }
        return outArray; //returns the card id's in the pack
    }

    public int[] getCardPackContent(int packNumber)
    {
        return CardPackContent(CardpackRarityGenerator(packNumber)); // calls the function returning the card id's with all the card's rarities as @param
    }
}
