/*
 * Drives the main menu scene. Start wires the menu buttons. SetPanel slides the stage-selection
 * panel in and out with DOTween sequences, and SetInfoPanel opens or closes one info panel at a
 * time. The stage buttons and back all go through SetPanel, which swaps the stage map instantiated
 * under panels[1] and records currentPanel and panelOpen; Update reads panelOpen so Escape can go
 * back. Off-screen placement uses rightSidePosition, which Start computes before any transition
 * and Update recomputes every frame. Start looks up LoadingScreen, PlaySound and PlayerInfo on the
 * object named GameManager, so that object must already exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainSceneManager : MonoBehaviour
{
	LoadingScreen loadingScreen;
	PlaySound playSound;
	/// <summary>
	/// Stage map prefabs indexed by content number: underworld opens 0, and stage0 to stage2 open 1
	/// to 3. Only one is instantiated at a time, into stage.
	/// </summary>
	public List<GameObject> stages;
	/// <summary>
	/// Prefabs that SetInfoPanel instantiates into panels[2]: settings uses index 0, profile 1 and
	/// the notice 2.
	/// </summary>
	public List<GameObject> infoPanels;
	GameObject stage;
	GameObject info;
	/// <summary>
	/// Index into stages of the map currently held in stage; SetPanel skips re-instantiating when
	/// asked for this same index.
	/// </summary>
	private int currentStage;
	private PlayerInfo playerInfo;

	public GameObject canvas, settings;
	Button settingsButton;

	Text goldText;
	[SerializeField]
	GameObject goldObject;

	public GameObject but1, but2;
	Button deckManagerButton, shopButton;
	Text deckManagerText, shopText;
	[SerializeField]
	GameObject exclamationImage;

	GameObject backButton;

	/// <summary>
	/// currentPanel is the index into panels now shown, 0 being the main menu; currentInfoPanel is
	/// the open info prefab index, or -1 when none is open.
	/// </summary>
	int currentPanel, currentInfoPanel;
	/// <summary>
	/// Gates loadMerchant: at 1 the shop scene loads, otherwise clicks feed the startTimer and
	/// clicked counter that Update checks.
	/// </summary>
	private int activateButton = 1;

    // Tässä kaikki paneelit
	public List<GameObject> panels;

	bool infoPanelVisible;
	Vector2 fixedCanvasSize;
	/// <summary>
	/// rightSidePosition is the x anchor that puts a panel just past the right edge of the visible
	/// canvas.
	/// </summary>
	float realAspect, virtualAspect, rightSidePosition;
    Button tutorialButton, underworldButton;
    Button stage1Button, stage2Button;
    float timeAtStart;
    int clicked, startTimer;
    /// <summary>
    /// Both act as booleans. panelOpen is 1 while a non-menu panel is shown; panelTransitioning is
    /// 1 from the start of a SetPanel slide until transitionEnded runs.
    /// </summary>
    int panelOpen, panelTransitioning;

    //Initialization
    void Start ()
    {
        //Haetaan tarvittavat skriptit
		loadingScreen = GameObject.Find ("GameManager").GetComponent<LoadingScreen>();
		playSound = GameObject.Find ("GameManager").GetComponent<PlaySound>();
        playerInfo = GameObject.Find("GameManager").GetComponent<PlayerInfo>();
		
        //settings-paneelin painike
		settingsButton = settings.GetComponent<Button> ();
		settingsButton.onClick.AddListener (showSettings);

        //Raha teksti kulta laskurille
		goldText = goldObject.GetComponent<Text> ();

		// Set once on scene start; nothing in this class refreshes the gold text later.
		goldText.text = CloudVariables.get_value (CloudVariables.GOLD).ToString ();

        //deck managerin ja kauppiaan painikkeet
		deckManagerButton = but1.GetComponent<Button> ();
		shopButton = but2.GetComponent<Button> ();

        //Ylinnen back -painike
		backButton = GameObject.Find("BackButton");
		backButton.GetComponent<Button>().onClick.AddListener(back);
		backButton.GetComponent<Button>().interactable = false;

        //deck managerin ja kaupin lukkokuvien tekstit
		deckManagerText = GameObject.Find ("DeckManagerText").GetComponent<Text> ();
		shopText = GameObject.Find ("ShopText").GetComponent<Text> ();

		// Twenty or more cards in the pool unlock both the deck manager and the shop. Below that,
		// both buttons are greyed out, show their locks and only log through loadNothing.
		if (CloudVariables.get_value(CloudVariables.CARDS_IN_POOL) >= 20) {
			Color newColor = but1.GetComponent<Image>().color;
			newColor.a = 1.0f;
			but1.GetComponent<Image>().color = newColor;

			deckManagerButton.onClick.AddListener (loadDeckManager);
			deckManagerText.text = String.Empty;

			newColor = but1.GetComponent<Image>().color;
			newColor.a = 1.0f;
			but2.GetComponent<Image>().color = newColor;

			shopButton.onClick.AddListener (loadMerchant);
			shopText.text = String.Empty;

            GameObject.Find("ShopLock").SetActive(false);
            GameObject.Find("DeckLock").SetActive(false);

            deckManagerButton.GetComponent<Image>().color = new Color(1, 1, 1);
			shopButton.GetComponent<Image>().color = new Color(1, 1, 1);
		} else {

			Color newColor = but1.GetComponent<Image>().color;
			newColor.a = 0.3f;
			but1.GetComponent<Image>().color = newColor;

			deckManagerButton.onClick.AddListener (loadNothing);
			deckManagerButton.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
			deckManagerText.text = String.Empty;

			newColor = but2.GetComponent<Image>().color;
			newColor.a = 0.3f;
			but2.GetComponent<Image>().color = newColor;

			shopButton.onClick.AddListener (loadNothing);
			shopButton.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
			shopText.text = String.Empty;

            GameObject.Find("ShopLock").SetActive(true);
            GameObject.Find("DeckLock").SetActive(true);
        }

        
        underworldButton = GameObject.Find("UnderworldButton").GetComponent<Button>();
        underworldButton.onClick.AddListener(underworld);

        tutorialButton = GameObject.Find("Tutorial").GetComponent<Button>();
        tutorialButton.onClick.AddListener(stage0);

		stage1Button = GameObject.Find ("Stage1").GetComponent<Button>();
        stage1Button.onClick.AddListener(stage1);

        stage2Button = GameObject.Find("Stage2").GetComponent<Button>();
        stage2Button.onClick.AddListener(stage2);


        currentPanel = 0;
		currentInfoPanel = -1;

        //Canvasin koon laskentaa ruutujen toimintaa varten
		fixedCanvasSize = new Vector2(canvas.GetComponent<CanvasScaler> ().referenceResolution.x, canvas.GetComponent<CanvasScaler> ().referenceResolution.y);

		// Scales the reference width by how much wider the screen is than the reference. With a
		// 1920x1080 reference and a 2400x1080 screen: 1920 × (2.222 / 1.778) = 2400, so the panel
		// parks exactly one visible width to the right.
		realAspect = (float)Screen.width / (float)Screen.height;

		virtualAspect = fixedCanvasSize.x / fixedCanvasSize.y;

		rightSidePosition = fixedCanvasSize.x * (realAspect / virtualAspect);

		// Panel 1 starts off-screen to the right so the first SetPanel can slide it in to x = 0.
		panels [1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (rightSidePosition, 0);

        DOTween.Init();
        //Tässä instantioidaan tasot uusiksi
        stage = Instantiate(stages[1], panels[1].transform);
        currentStage = 1;
        // A stage other than -1 means the player is returning from a level. Stored stage N maps to
        // stages[N + 1] because index 0 is the underworld, and speed 0 shows the map at once. Both
        // values are reset to -1 so the next visit starts on the menu.
        if (playerInfo.getCurrentStage() != -1)
        {
            Debug.Log("MainSceneManager: Setting panel to " + stages[playerInfo.getCurrentStage() + 1].name);
            SetPanel(1, playerInfo.getCurrentStage() + 1, 0f);
            playerInfo.setCurrentLevel(-1, "MainSceneManager return from level");
            playerInfo.setCurrentStage(-1, "MainSceneManager return from level");


        }

        //Näytetään notice-paneeli jos korttien tai paikkojen määrät eivät ole oikeita
        if (CloudVariables.ILLEGAL_DECK || CloudVariables.ILLEGAL_POOL)
        {
            // The notice opens as info panel 2. The flags are cleared and data saved so a later
            // Start does not show it again unless the flags are set anew.
            showNotice();
            CloudVariables.ILLEGAL_POOL = false;
            CloudVariables.ILLEGAL_DECK = false;
            Debug.Log("MainSceneManager: Removed duplicates and showing notification panel, saving data now!");
            GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>().SaveData();
        }

		if (CloudVariables.get_value(CloudVariables.LOGIN_BONUS_USABLE) == (int)CloudVariables.Logic.TRUE)
		{
			exclamationImage.SetActive(true);
        }
        else
        {
            exclamationImage.SetActive(false);
        }

		playSound.playBackgroundMusic(0);

		loadingScreen.preloadLoadingScreen ();

        string testString = "SAAVUTTIIN MAINSCENEEN:";
		// Logs the first 20 entries of deck 0 as a trace on entering the scene.
		for (int i = 0; i < 20; i++) 
		{
			testString = testString + " " + CloudVariables.get_deck(0,i);
		}

		Debug.Log(testString);
	}

	/// <summary>
	/// Ignored entirely while a slide is running. Panels change only when newPanel differs from
	/// currentPanel and lies within panels. contentToShow -1 keeps the current map; any other value
	/// replaces it unless it is already shown. Example: from the menu, stage1() calls SetPanel(1,
	/// 2, 1). This destroys the old map, instantiates stages[2] and slides panel 1 in over one
	/// second.
	/// </summary>
	public void SetPanel (int newPanel, int contentToShow, float speed)
    {
		if (panelTransitioning != 1)
        {
            //Pistetään takaisin painike pois käytöstä jos ollaan päävalikossa
            if (newPanel == 0)
            {
                // The back button is usable only away from the main menu.
                backButton.GetComponent<Button>().interactable = false;
            }
            else
            {
                backButton.GetComponent<Button>().interactable = true;
            }

            // Raised before the validity check; transitionEnded, appended to each sequence below,
            // clears it.
            panelTransitioning = 1;
            if (newPanel != currentPanel && newPanel >= 0 && newPanel < panels.Count)
            {
                if (contentToShow != -1 && currentStage != contentToShow)
                {
                    if (stage != null)
                    {
                        Destroy(stage);
                    }
                    stage = Instantiate(stages[contentToShow], panels[1].transform);
                    currentStage = contentToShow;
                }

                // Leaving the menu: the new panel slides to the centre over speed, then the menu
                // panel snaps to the right side with zero duration, hidden behind it.
                if (currentPanel == 0)
                {
                    Sequence transition = DOTween.Sequence();
                    transition.Append(panels[newPanel].GetComponent<RectTransform>().DOAnchorPos(new Vector2(0, 0), speed)).Append(panels[currentPanel].GetComponent<RectTransform>().DOAnchorPos(new Vector2(rightSidePosition, 0), 0)).AppendCallback(transitionEnded);
                    panelOpen = 1;
                }
                else
                {
                    // From any other panel: the target snaps to the centre at once, then the
                    // current panel slides off to the right over speed and reveals it.
                    Sequence transition = DOTween.Sequence();
                    transition.Append(panels[newPanel].GetComponent<RectTransform>().DOAnchorPos(new Vector2(0, 0), 0)).Append(panels[currentPanel].GetComponent<RectTransform>().DOAnchorPos(new Vector2(rightSidePosition, 0), speed)).AppendCallback(transitionEnded);
                    panelOpen = 0;
                }

                currentPanel = newPanel;
            }
        }
	}

    void transitionEnded()
    {
        panelTransitioning = 0;
    }


    /// <summary>
    /// Toggles an info prefab. Any open one is destroyed and panels[2] scaled to 0 over 0.1 s. If
    /// newPanel differs from the open index, its prefab is instantiated and the panel scaled back
    /// to 1. Otherwise currentInfoPanel becomes -1 and the panel stays closed. Example: calling
    /// showSettings twice opens settings, then closes it.
    /// </summary>
    public void SetInfoPanel (int newPanel)
    {
        if (newPanel >= 0 && newPanel < panels.Count)
        {
            if (info != null)
            {
                Destroy(info);
            }

            panels[2].GetComponent<RectTransform>().DOScale(0, 0.1f);

            if (newPanel != currentInfoPanel)
            {
                info = Instantiate(infoPanels[newPanel], panels[2].transform);
                panels[2].GetComponent<RectTransform>().DOScale(1, 0.1f);
                currentInfoPanel = newPanel;
            }
            else
            {
                currentInfoPanel = -1;
            }

            Debug.Log(currentInfoPanel);
        }
	}

    void Update ()
    {

        //Debug keyboard commands
        if (Application.platform != RuntimePlatform.Android)
        {
            //Z - seuraava taso läpäisty
            if (Input.GetKeyDown(KeyCode.Z))
            {
                // Z marks the next level of branch 0 as beaten. Once five are passed, it also
                // grants the fixed set of 20 cards, and a false result from add_to_pool is logged
                // as duplicates.
                LevelUnlocker.LevelBeat(0, CloudVariables.get_levels_passed(0) + 1, 1);
                if (CloudVariables.get_levels_passed(0) == 5)
                {
                    int[] new_cards = new int[20]
            {
                26,26,
                22,22,
                12,12,12,
                1,1,1,
                5,5,5,
                2,2,
                7,7,
                13,13,13
            };
                    bool[] new_golds = new bool[0];
                    if (!CloudVariables.add_to_pool(new_cards, ref new_golds))
                    {
                        Debug.Log("TutorialCardRewardScript: One or more duplicates exist");
                    }
                }
                GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>().SaveData();
            }
            //X - seuraava taso läpäisty toisessa tasohaarukassa
            if (Input.GetKeyDown(KeyCode.X))
            {
                LevelUnlocker.LevelBeat(1, CloudVariables.get_levels_passed(1) + 1, 1);
                GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>().SaveData();
            }
            //C - 20 korttia
            if (Input.GetKeyDown(KeyCode.C))
            {
                int[] new_cards = new int[20]
                {
                26,26,
                22,22,
                12,12,12,
                1,1,1,
                5,5,5,
                2,2,
                7,7,
                13,13,13
                };
                bool[] new_golds = new bool[0];
                CloudVariables.add_to_pool(new_cards, ref new_golds);
                GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>().SaveData();
            }

            //E -Entering an endless run
            if (Input.GetKeyDown(KeyCode.E))
            {
                PlayerInfo playerInfo = GameObject.Find("GameManager").GetComponent<PlayerInfo>();
                playerInfo.setCurrentLevel(1, "MainSceneManager DEBUGBUTTON");
                // E prepares a battle with level 1 and stage 49, resets UNDERWORLD_WINS and hands
                // BattleScene to the loading screen.
                playerInfo.setCurrentStage(49, "MainSceneManager DEBUGBUTTON");
                CloudVariables.set_value(CloudVariables.UNDERWORLD_WINS, 0);
                GameObject.Find("GameManager").GetComponent<LoadingScreen>().setLevelToLoad("BattleScene", 1);
                Debug.Log("--->ENTERING ENDLESS STAGE FROM MAINSCENE");
            }
        }

		// Re-read every frame so the badge follows LOGIN_BONUS_USABLE changes made during the
		// scene.
		if (CloudVariables.get_value(CloudVariables.LOGIN_BONUS_USABLE) == (int)CloudVariables.Logic.TRUE)
		{
			exclamationImage.SetActive(true);
		}
		else
		{
			exclamationImage.SetActive(false);
		}
       
        // Escape acts as back only while a stage panel is open and getConnectionStatus reports 1.
        if (ConnectivityChecker.getConnectionStatus() == 1 && Input.GetKeyDown(KeyCode.Escape) && panelOpen == 1)
        {
            back();
        }

        // Recomputed each frame so later slides use the current screen aspect; panels already
        // placed are not moved here.
        fixedCanvasSize = new Vector2(canvas.GetComponent<CanvasScaler>().referenceResolution.x, canvas.GetComponent<CanvasScaler>().referenceResolution.y);

        realAspect = (float)Screen.width / (float)Screen.height;

        virtualAspect = fixedCanvasSize.x / fixedCanvasSize.y;

        rightSidePosition = fixedCanvasSize.x * (realAspect / virtualAspect);

        // Click-counting gate for loadMerchant. Once more than 3 seconds have passed since the
        // first counted click, 10 or more clicks set activateButton to 1, and fewer reset the
        // timer and count. Example: 12 clicks in the window unlock the shop; 4 start over.
        if (startTimer == 1)
        {
            timeAtStart += Time.deltaTime;
            if (timeAtStart > 3)
            {
                if (clicked >= 10)
                {
                    activateButton = 1;
                } else
                {
                    startTimer = 0;
                    timeAtStart = 0;
                    clicked = 0;
                }
            }
        }

    }

	/// <summary>
	/// Plays the click sound, hands DeckManagerNew to the loading screen and logs deck 0 on the way
	/// out.
	/// </summary>
	void loadDeckManager()
	{
		Debug.Log ("MAINSCENEMANAGER: Load deck manager");
		playSound.playOnce (3);
		loadingScreen.setLevelToLoad("DeckManagerNew", 2);

        string testString = "SIIRRYTÄÄN DECKMANAGERIIN:";
        for (int i = 0; i < 20; i++)
        {
            testString = testString + " " + CloudVariables.get_deck(0, i);
        }
        Debug.Log(testString);
    }

	void loadNothing() {
		Debug.Log ("MAINSCENEMANAGER: No cards or less than 20 in pool, won't open DeckManager!");
    }

	/// <summary>
	/// Every click plays the sound. When activateButton is not 1, the first click starts the timer
	/// and later ones are counted for Update.
	/// </summary>
	void loadMerchant()
	{
        playSound.playOnce(3);
		if (activateButton == 1) {
            Debug.Log("MAINSCENEMANAGER: Load merchant");
            loadingScreen.setLevelToLoad("ShopScene", 2);
        }
        else if (startTimer == 0)
        {
            startTimer = 1;
            Debug.Log("STARTED TIMER");
        } else if (startTimer == 1)
        {
            clicked = clicked + 1;
        }
	}

	void loadPlaceholder1()
	{
		Debug.Log ("MAINSCENEMANAGER: Test placeholder 1");
		playSound.playOnce (3);
	}

	void loadPlaceholder2()
	{
		Debug.Log ("MAINSCENEMANAGER: Test placeholder 2");
		playSound.playOnce (3);
	}

	/// <summary>
	/// Unlike showProfile and showSettings, the notice opens without a click sound.
	/// </summary>
	void showNotice()
	{
		SetInfoPanel (2);
		Debug.Log ("Showing notice");
	}

	void showProfile()
	{
		playSound.playOnce (3);
        SetInfoPanel (1);
		Debug.Log ("Showing profile");
	}

	void showSettings()
	{
		playSound.playOnce (3);
        SetInfoPanel (0);
		Debug.Log ("Showing settings");
	}

	/// <summary>
	/// Passing the open index makes SetInfoPanel close it; with -1 the range check fails and
	/// nothing happens.
	/// </summary>
	public void closeInfoPanel()
    {
        SetInfoPanel(currentInfoPanel);
	}

	void underworld()
	{
		SetPanel (1, 0, 1.0f);
	}

	void stage0()
	{
        SetPanel (1, 1, 1.0f);
	}

	void stage1()
	{
        SetPanel (1, 2, 1.0f);
	}

	void stage2()
	{
        SetPanel (1, 3, 1.0f);
	}

    /// <summary>
    /// Returns to the main menu but keeps the current stage map, so reopening the same stage reuses
    /// it.
    /// </summary>
    void back()
    {
        SetPanel(0, -1, 1.0f);
    }
}
