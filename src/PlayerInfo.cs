/*
 * Holds the player's run state: level and stage, win and loss counters, class and item picks, and
 * in-memory copies of the chosen deck and owned card pool. setDeck and setPool rebuild those lists
 * from CloudVariables. addToPool writes to the cloud data first, then reloads the pool and saves
 * through the GooglePlayServicesManager on the same GameObject. The set methods for wins and loses
 * add to their counters rather than assign.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfo : MonoBehaviour
{
    [SerializeField]
    private int currentLevel = 0;
    [SerializeField]
    private int currentStage = 0;


    public int WinTotal;
    public int LoseTotal;
    private int currentRunWins;
    private int currentRunLoses;

    private int PlayerClass;
    private int item1;
    private int item2;

    public List<int> deckList = new List<int>(); // List of 20 card that the player has chosen
    public List<int> poolList = new List<int>(); // List of all cards the player has bought

    public int getCurrentLevel()
    {
        return currentLevel;
    }

    public int getCurrentStage()
    {
        return currentStage;
    }
    

    /// <summary>
    /// who_called only appears in the log line, to trace which code changed the level.
    /// </summary>
    public void setCurrentLevel(int value, string who_called)
    {
        currentLevel = value;
        Debug.Log("PlayerInfo: level is now=" + currentLevel + " caller=" + who_called);
    }

    public void setCurrentStage(int value, string who_called)
    {
        currentStage = value;
        Debug.Log("PlayerInfo: stage is now=" + currentStage + " caller=" + who_called);
    }

    // Sets (not adds) the cards from the PlayerInfo deck
    public void setDeck(int deckIndex)
    {
        Debug.Log("PlayerInfo: Fetching deck " + deckIndex + " from save data");
        deckList.Clear();
        // Always reads 20 slots from the saved deck, whatever the list held before.
        for (int i = 0; i < 20; i++) 
        {

            deckList.Add(CloudVariables.get_deck(deckIndex, i));

        }

    }

    public int getDeckCount()
    {
        return deckList.Count;
    }

    // Fetch from PlayerInfo deck
    public int getDeck(int index)
    {
        // index must be below getDeckCount, or List throws ArgumentOutOfRangeException.
        return deckList[index];
    }

    public void clearLists()
    {
        deckList.Clear();
        poolList.Clear();
    }

    // Sets (not adds) the cards from the PlayerData pool
    public void setPool()
    {

        poolList.Clear();
        // The pool size is read from CloudVariables on every iteration.
        for (int i = 0; i < CloudVariables.get_pool_card_amount(); i++)
        {
            poolList.Add(CloudVariables.get_pool(i));
        }

    }

    public void addToPool(int cardIndex)
    {
        // Insert new card card due to progression in pve, into the saved pool (with its copy limits)
        bool[] added = new bool[] { };
        // The single card is wrapped in a one-element array, and the cloud pool applies its own
        // copy limits.
        CloudVariables.add_to_pool(new int[] { cardIndex }, ref added);
        setPool();
        // Saves only after the local pool is refreshed from the cloud data.
        GetComponent<GooglePlayServicesManager>().SaveData();
    }

    public int getPoolCount()
    {
        return poolList.Count;
    }

    public int getPool(int index)
    {
        return poolList[index];
    }


    public void setClass(int i)
    {
        PlayerClass = i;
    }

    public void setItem1(int i)
    {
        item1 = i;
    }

    public void setItem2(int i)
    {
        item2 = i;
    }

    public int getClass()
    {
        return PlayerClass;
    }
    public int getItem1()
    {
        return item1;
    }
    public int getItem2()
    {
        return item2;
    }

    /// <summary>
    /// Adds rather than sets, e.g. setTotalWins(1) counts one more win.
    /// </summary>
    public void setTotalWins(int i)
    {
        WinTotal = WinTotal + i;
    }

    public void setCurrentWins(int i)
    {
        currentRunWins = currentRunWins + i;
    }

    public int getTotalWins()
    {
        return WinTotal;
    }
    public int getTotalLoses()
    {
        return LoseTotal;
    }

    public void setTotalLoses(int i)
    {
        LoseTotal = LoseTotal + i;
    }

    /// <summary>
    /// Resets only the totals; the current-run counters keep their values.
    /// </summary>
    public void resetWinsAndLoses()
    {
        WinTotal = 0;
        LoseTotal = 0;
    }

    public void setCurrentLoses(int i)
    {
        currentRunLoses = currentRunLoses + i;
    }

}
