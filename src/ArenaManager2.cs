/*
 * Sets up the arena menu: it takes the loading screen, sound and player data from the
 * "GameManager" object and starts preloading the loading scene. It then wires one main button to
 * one of two handlers. If the player already has a deck, the run is treated as in progress: the
 * button battles, the win counter shows wins out of 5 and loss icons reflect the losses. Otherwise
 * the button starts a new run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ArenaManager2 : MonoBehaviour {

    private LoadingScreen loadingScreen = null;
    private PlaySound playSound = null;
    private PlayerInfo playerInfo = null;
	public GameObject mainButtonTextObject = null;
	public GameObject mainButtonObject = null;
    private Button mainButton = null;
    private Text mainButtonText = null;
    private Text winCounter = null;

    public GameObject loss1 = null;
    public GameObject loss2 = null;

    void Start () {
        loadingScreen = GameObject.Find("GameManager").GetComponent<LoadingScreen>();
        playSound = GameObject.Find("GameManager").GetComponent<PlaySound>();
        playerInfo = GameObject.Find("GameManager").GetComponent<PlayerInfo>();
        // This must run before either click handler, because setLevelToLoad only activates the
        // scene operation that preloadLoadingScreen creates.
        loadingScreen.preloadLoadingScreen();

        mainButton = mainButtonObject.GetComponent<Button>();
        mainButtonText = mainButtonTextObject.GetComponent<Text>();
        winCounter = GameObject.Find("WinCounter").GetComponent<Text>();

        // Both icons begin hidden, so drawLossIcons only has to switch icons on.
        loss1.SetActive(false);
        loss2.SetActive(false);

        // if we already have a deck, we are already in arena process
        // update text to say BATTLE and create listener to BATTLE
        if (playerInfo.getDeckCount() != 0)
        {
            Debug.Log("REINSTANTIATING ARENAMANAGER: " + playerInfo.getTotalWins().ToString() + "/5");

            mainButtonText.text = "Battle";
            mainButton.onClick.AddListener(loadBattle);

            // For example, 3 total wins shows "3/5".
            winCounter.text = playerInfo.getTotalWins().ToString() + "/5";
            Debug.Log("WICOUNTER TEXT: " + winCounter.text + " " + winCounter);

            drawLossIcons(playerInfo.getTotalLoses());
        }
        else // we dont have a deck, so we dont have a arena run, then we assume we will start one
        {
            mainButtonText.text = "Start Arena";
            mainButton.onClick.AddListener(startArena);
        }
	}

    /// <summary>
    /// Plays sound 5, then passes 1 so that setLevelToLoad fades out all audio before the battle
    /// scene loads.
    /// </summary>
    private void loadBattle()
    {
        Debug.Log("ARENAMANAGER: loadBattle()");
        playSound.playOnce(5);
        loadingScreen.setLevelToLoad("BattleScene",1);
    }

    /// <summary>
    /// Starting a run goes to class selection; the deck is presumably built there, which makes the
    /// Battle branch apply on the next visit.
    /// </summary>
    private void startArena()
    {
        Debug.Log("ARENAMANAGER: startArena()");
        playSound.playOnce(3);

        loadingScreen.setLevelToLoad("ClassSelectionScene",1);
    }

    private void drawLossIcons(int i)
    {
        // A count of 1 shows one icon and 2 shows both; 0, negatives and 3 or more fall to default
        // and leave both hidden.
        switch (i)
        {
            case 1: loss1.SetActive(true);
                break;
            case 2: loss1.SetActive(true);
                    loss2.SetActive(true);
                break;
            default:
                break;
        }
    }
}
