/*
 * Runs the deck-building screen, holding the deck and pool as lists of card types that Start loads
 * from PlayerInfo and visualize draws. check_clicking turns a quick tap on a card into a
 * switchDeck call, which moves the type between the lists and caps the deck at 20. The confirm
 * button saves a 20-card deck and loads MainScene; with any other count it starts a warning that
 * Update fades and pulses from warning_text_timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DeckManager : MonoBehaviour {
    
    private bool pressing;
    private Transform originalParent;
    private Vector3 cursorStart;
    private Vector3 currentPos;
    private Vector3 originalPos;
    private bool activate;
    private bool initialized;
    private bool inPool;
    private bool inMaster;
    private bool originMaster;
    private bool originPool;
    private int indexInOriginalParent;
    /// <summary>
    /// Holds card type ids, and a type can repeat; List.Remove drops only its first match.
    /// </summary>
    public List<int> deckList = new List<int>();
    public List<int> poolList = new List<int>();

    private DeckVisualizer deckVisualizer;
    private PlayerInfo playerInfo;
    private GameObject poolPos;
    private GameObject deckPos;


    public GameObject cardPrefab;
    private Button confirmButton;
    private Text deckCount;
    private PlaySound playSound;
    private LoadingScreen loadingScreen;
    private GameObject clicked_card;
    private TextMesh warning_text;
    /// <summary>
    /// Starts below zero, so the warning stays invisible until launch_warning_text sets it to 2.
    /// </summary>
    private float warning_text_timer = -3f;

    private bool clicking;
    /// <summary>
    /// Seconds a press may be held on one card and still count as a tap.
    /// </summary>
    private const float CLICK_SPEED = 0.2f;
    private float click_timer;

    private bool clicked_succesfully;


    // Use this for initialization
    void Start () {

        loadingScreen = GameObject.Find("GameManager").GetComponent<LoadingScreen>();
        playSound = GameObject.Find("GameManager").GetComponent<PlaySound>();
        deckVisualizer = GetComponent<DeckVisualizer>();
        poolPos = GameObject.Find("PoolPos");
        deckPos = GameObject.Find("MasterDeckPos");

        playerInfo = GameObject.Find("GameManager").GetComponent<PlayerInfo>();
        deckCount = GameObject.Find("DeckCount").GetComponent<Text>();
        confirmButton = GameObject.Find("Button").GetComponent<Button>();
        confirmButton.onClick.AddListener(loadNext);

        playerInfo.setDeck(0);
        playerInfo.setPool();
        for (int i = 0; i < playerInfo.getDeckCount(); i++)
        {
            deckList.Add(playerInfo.getDeck(i));
        }
        for (int i = 0; i < playerInfo.getPoolCount(); i++)
        {
            playerInfo.setPool();
            poolList.Add(playerInfo.getPool(i));
        }


        visualize();
        loadingScreen.preloadLoadingScreen();

        // Starting in the clicking state with no card, the first frame with the button up ends it
        // without any switch.
        clicking = true;
        clicked_card = null;
        click_timer = 0f;

        warning_text = GameObject.Find("warningtext").GetComponent<TextMesh>();
        warning_text.color = new Color(0f, 0f, 0f, 0f);
    }

	public void set_clickedCard (GameObject GO)
    {
        clicked_card = GO;
    }

    // Update is called once per frame
    void Update () {
        // Runs before the check below, so a tap released this frame switches its card in the same
        // frame.
        check_clicking();

        if (clicked_succesfully && clicked_card != null)
        {
            switchDeck(clicked_card);
            clicked_card = null;
            clicked_succesfully = false;
        }

        warning_text_timer -= Time.deltaTime;

        // Alpha is the timer clamped to 0..1: fully shown from 2 s down to 1 s, then fading (0.5
        // at timer 0.5), and hidden below 0.
        float a = warning_text_timer;
        if (a < 0) { a = 0; }
        if (a > 1) { a = 1; }

        // Green and blue swing between 0.2 and 1.0, so the text pulses between red and white.
        float r = Mathf.Cos(warning_text_timer * 8f) * 0.4f + 0.6f;

        warning_text.color = new Color(1f, r, r, a);

        Debug.Log("warning_text_timer=" + warning_text_timer);
    }

    private void check_clicking()
    {
        if (!clicking)
        {
            if (Input.GetMouseButtonDown(0))
            {
                clicked_card = raycast_cards();
                if (clicked_card != null)
                {
                    clicking = true;
                    click_timer = 0f;
                    clicked_succesfully = false;
                }

            }
        }

        if (clicking)
        {
            if (!Input.GetMouseButton(0))
            {

                clicking = false;

                // A release counts as a tap only if the time held on the same card is under
                // CLICK_SPEED.
                if (click_timer < CLICK_SPEED)
                {
                    clicked_succesfully = true;
                }



            }
            else
            {
                GameObject a = raycast_cards();
                // Moving off the card, onto empty space or another object, cancels the press.
                if (a != clicked_card)
                {
                    clicking = false;
                }
                else
                {
                    click_timer += Time.deltaTime;
                }
            }
        }

    }

    public void visualize()
    {
        deckCount.text = deckList.Count.ToString() + "/20";
        deckVisualizer.setNoPosition(true);
        deckVisualizer.showSortedDeck(deckList, cardPrefab, deckPos);
        deckVisualizer.showSortedDeck(poolList, cardPrefab, poolPos);
    }


    GameObject raycast_cards()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Only the nearest hit within 100 units is checked, so a card behind any object not tagged
        // card_new is not returned.
        if (Physics.Raycast(ray, out hit, 100.0f))
        {

            if (hit.collider.tag == "block_raycast")
            {
                return null;
            }
            else if (hit.collider.tag == "card_new")
            {
                return (hit.collider.gameObject);
            }
        }
        return null;
    }

    public void switchDeck(GameObject clickedCard)
    {
        playSound.playOnce(0);
        
        // The card's parent sets the direction. Under the deck position it goes to the pool; under
        // the pool position it joins the deck only while the deck has fewer than 20. Otherwise
        // only the sound and the redraw happen.
        if (clickedCard.transform.parent == deckPos.transform)
        {
            poolList.Add(clickedCard.GetComponent<CardInterface>().get_card_type());
            deckList.Remove(clickedCard.GetComponent<CardInterface>().get_card_type());
        }
        else if (clickedCard.transform.parent == poolPos.transform && deckList.Count < 20)
        {
            deckList.Add(clickedCard.GetComponent<CardInterface>().get_card_type());
            poolList.Remove(clickedCard.GetComponent<CardInterface>().get_card_type());
        }
        visualize();
    }

    void loadNext()
    {
        // Writes each type into deck 0 slot by slot, saves, and reloads PlayerInfo before
        // MainScene is loaded.
        if (deckList.Count == 20)
        {

            for(int i=0; i<deckList.Count; i++)
            {
                CloudVariables.set_deck(0, i, deckList[i]);
            }
            GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>().SaveData();

            playerInfo.setDeck(0);
            playerInfo.setPool();
            loadingScreen.setLevelToLoad("MainScene", 1);
        } else
        {
            launch_warning_text();
        }
    }

    private void launch_warning_text()
    {
        warning_text_timer = 2f;
    }
}
