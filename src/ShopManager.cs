/*
 * Runs the card-pack shop screen. Each purchase button goes through an initiate method that
 * disables the buttons, records purchaseType and sets checkConnection. Update then drives
 * ConnectivityChecker's manual check and, once it reports a connection, dispatches to the free,
 * gold or real-money purchase. Granted packs are written through CloudVariables, saved, and shown
 * in a CardPackOpener instance, which Update dismisses after its animation and a tap. A
 * consecutive-purchase counter fills a bonus bar and selects the better pack tier, and a 700-unit
 * carousel rotates the shop items, with only the pack offer unlocked.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using GameAnalyticsSDK;
using DG.Tweening;

public class ShopManager : MonoBehaviour
{
    private LoadingScreen loadingScreen;
    private PlaySound playSound;

    private IAPManager purchaser;

    private Button backButton;
    private Button claimFree;
    private Button buyWithGold;
    private Button buyWithRealMoney;

    public List<GameObject> infoPanels;
    /// <summary>
    /// -1 means no info panel is open; otherwise this is the index into infoPanels of the panel on
    /// screen.
    /// </summary>
    private int currentInfoPanel = -1;

    private GameObject info;
    public GameObject panelHolder;

    /// <summary>
    /// Visibility flag flipped only by SetInfoPanel2; SetInfoPanel tracks its state through
    /// currentInfoPanel instead.
    /// </summary>
    private bool infoPanelVisible;

    private Button closeButton;
    private Button infoButtonPack;
    private Button infoButtonBonus;

    private Button panelBG;

    private GooglePlayServicesManager playServices;
    private CardpackContentScript cardPackContent;

    private Text goldText;
    private Text timerText;
    private Text timerTitle;

    private Text bonusCount;

    /// <summary>
    /// Captured in Start, so toggleLockedContentIcon can restore the title after blanking it.
    /// </summary>
    private string originalTitle;

    private int showingFree;

    private GameObject freeButton;
    private GameObject notFreeButton;

    /// <summary>
    /// Seconds since the free-pack state was last refreshed; Update refreshes it once this reaches
    /// 1.
    /// </summary>
    [SerializeField] private float timer = 0.0f;

    [SerializeField] private RectTransform bar;

    /// <summary>
    /// 1 while a bar tween is running. drawConcecutivePurchaseBars ignores new requests until
    /// stoppedDrawingBars clears it.
    /// </summary>
    private int animatingBars = 0;

    private GameObject chest;
    private GameObject openChest;

    [SerializeField] private GameObject goldObject;

    [SerializeField] private GameObject cardPack;
    [SerializeField] private GameObject continueText;
    private GameObject newPack;

    /// <summary>
    /// 1 while an opened pack is on screen; Update then waits for the opener's animation and a tap.
    /// </summary>
    private int showingCardPack;

    /// <summary>
    /// The list order is the carousel order, and index 2 is the middle slot. The carousel methods
    /// rotate the list to match the positions they tween.
    /// </summary>
    [SerializeField] List<GameObject> carouselContents;
    [SerializeField] private Button forward;
    [SerializeField] private Button backward;
    /// <summary>
    /// Duration in seconds of each carousel slide.
    /// </summary>
    private float transitionSpeed = 0.5f;

    [SerializeField] private GameObject lockedContent;
    [SerializeField] private bool showingLockedContent;
    /// <summary>
    /// Set in Start to the item at index 2; toggleLockedContentIcon compares the current middle
    /// item to it.
    /// </summary>
    private GameObject packOffer;

    private ConnectivityChecker connectionChecker;

    /// <summary>
    /// The initiate methods set this to 1. Update drives the manual connectivity check while it is
    /// 1 and clears it when the check finishes.
    /// </summary>
    private int checkConnection;

    /// <summary>
    /// -1 matches no case, so the switch in Update does nothing until a button sets a value.
    /// </summary>
    private int purchaseType = -1;

    /// <summary>
    /// Values stored in purchaseType and matched by the switch in Update.
    /// </summary>
    private const int FREE_PACK = 0;
    private const int PACK_WITH_GOLD = 1;
    private const int PACK_WITH_MONEY = 2;

    private void Start()
    {
        connectionChecker = GameObject.Find("ConnectionChecker").GetComponent<ConnectivityChecker>();

        loadingScreen = GameObject.Find("GameManager").GetComponent<LoadingScreen>();
        playSound = GameObject.Find("GameManager").GetComponent<PlaySound>();

        purchaser = GameObject.Find("GameManager").GetComponent<IAPManager>();
        cardPackContent = GameObject.Find("GameManager").GetComponent<CardpackContentScript>();

        claimFree = GameObject.Find("ClaimFree").GetComponent<Button>();
        claimFree.onClick.AddListener(initiateClaimFreePack);

        buyWithGold = GameObject.Find("BuyWithGold").GetComponent<Button>();
        buyWithGold.onClick.AddListener(initiatePurchaseWithGold);

        buyWithRealMoney = GameObject.Find("BuyWithRealMoney").GetComponent<Button>();
        buyWithRealMoney.onClick.AddListener(initiatePurchaseWithRealMoney);

        backButton = GameObject.Find("Back").GetComponent<Button>();
        backButton.onClick.AddListener(() => loadMainScene());

        playServices = GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>();

        infoButtonPack = GameObject.Find("InfoButton").GetComponent<Button>();
        infoButtonPack.onClick.AddListener(() => packInfoPanel());

        infoButtonBonus = GameObject.Find("BonusBar").GetComponent<Button>();
        infoButtonBonus.onClick.AddListener(() => bonusInfoPanel());

        // The forward button calls carouselBackward and the backward button calls carouselForward;
        // the swipe handling in Update uses the same pairing.
        forward.onClick.AddListener(() => carouselBackward());
        backward.onClick.AddListener(() => carouselForward());

        goldText = goldObject.GetComponent<Text>();
        timerText = GameObject.Find("TimerText").GetComponent<Text>();
        timerTitle = GameObject.Find("TimerTextTitle").GetComponent<Text>();
        originalTitle = timerTitle.text;
        bonusCount = GameObject.Find("BonusCount").GetComponent<Text>();

        // Needs goldText, which is assigned just above.
        UpdateUI();

        freeButton = GameObject.Find("ClaimFree");
        notFreeButton = GameObject.Find("NotFree");

        chest = GameObject.Find("Chest");
        openChest = GameObject.Find("OpenChest");

          // Needs chest and openChest from the lookups above.
          showBonusChest();

        continueText.GetComponent<Text>().text = "";

        // This is the same refresh Update repeats every second; doing it here fills the timer
        // immediately instead of after the first second.
        if(CloudVariables.get_value(CloudVariables.LOGIN_BONUS_USABLE) == 1)
        {
            showFree();
        }

        else
        {
            hideFree();

            int dayNumber = CloudVariables.get_value(CloudVariables.DAYNUMBER_OF_LAST_LOGIN_BONUS) + 1;
            DateTime now = DateTime.Now;
            // Adds a day, then strips seconds, minutes and hours to reach the start of tomorrow.
            // Example: at 21:15:40.250 this gives 00:00:00.250 the next day, so the milliseconds
            // cancel and remaining prints as 02:44:20.
            DateTime nextMidnight = now.AddDays(1);
            nextMidnight = nextMidnight.AddSeconds(-nextMidnight.Second);
            nextMidnight = nextMidnight.AddMinutes(-nextMidnight.Minute);
            nextMidnight = nextMidnight.AddHours(-nextMidnight.Hour);
            TimeSpan remaining = nextMidnight - now;
            Debug.Log(remaining);
            timerText.text = remaining.ToString();
        }

        playSound.playBackgroundMusic(Sounds.MenuMusicNEW);

        // The locked overlay starts invisible and doesn't catch taps; a zero-duration fade sets
        // the alpha at once.
        lockedContent.GetComponent<Image>().raycastTarget = false;
        lockedContent.GetComponent<Image>().DOFade(0.0f, 0.0f);
        // Captured before any rotation, so it is the item that starts in the middle.
        packOffer = carouselContents[2];

        // Sets the bar scale from the saved count; for example, 3 purchases gives an X scale of
        // 0.75.
        drawConcecutivePurchaseBars(CloudVariables.get_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES));

        loadingScreen.preloadLoadingScreen();
    }

    private void packInfoPanel() {
        SetInfoPanel(0);
    }

    private void bonusInfoPanel() {
        SetInfoPanel(1);
    }

    /// <summary>
    /// Passing the open index back makes SetInfoPanel take its close branch. With nothing open, -1
    /// fails the range check and nothing happens.
    /// </summary>
    public void closeInfoPanel()
    {
        SetInfoPanel(currentInfoPanel);
    }

    /// <summary>
    /// Works as a toggle: the index of the open panel closes it, and a different index replaces the
    /// open panel. Out-of-range indices, including -1, are ignored.
    /// </summary>
    public void SetInfoPanel(int newPanel)
    {
        if (newPanel >= 0 && newPanel < infoPanels.Count) {
            if (info != null) {
                Destroy(info);
            }
            // The holder always shrinks first and scales back up only when a new panel opens; both
            // tweens take 0.1 seconds.
            panelHolder.GetComponent<RectTransform>().DOScale(0.0f, 0.1f);
            if (newPanel != currentInfoPanel) {
                info = Instantiate(infoPanels[newPanel], panelHolder.transform);
                panelHolder.GetComponent<RectTransform>().DOScale(1.0f, 0.1f);
                currentInfoPanel = newPanel;
            } else {
                currentInfoPanel = -1;
            }
            Debug.Log(currentInfoPanel);
        }
    }

    private void SetInfoPanel2(int newPanel)
    {
        if (!infoPanelVisible)
        {
            panelHolder.GetComponent<RectTransform>().DOScale(1.0f, 0.1f);
            infoPanelVisible = true;
        }
        else
        {
            panelHolder.GetComponent<RectTransform>().DOScale(0.0f, 0.1f);
            infoPanelVisible = false;
        }

        Debug.Log("ShopManager: Opening panel index: " + currentInfoPanel);
    }

    public void UpdateUI()
    {
        goldText.text = CloudVariables.get_value(CloudVariables.GOLD).ToString();
    }

    private void Update()
    {
        if (showingCardPack == 1)
        {
            // animDone is set by CardPackOpener; a tap is accepted only once it reports 1.
            if (newPack.GetComponent<CardPackOpener>().animDone == 1)
            {
                continueText.GetComponent<Text>().text = "Touch to continue";

                if (Input.GetMouseButtonDown(0))
                {
                    continueText.GetComponent<Text>().text = "";
                    newPack.GetComponent<CardPackOpener>().HideCards();
                    hideCardPack();
                    UpdateUI();
                }
            }
        }

        // Keyboard shortcuts on non-Android platforms: G adds 100 gold, Delete erases saved data
        // and saves.
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.G))
            {
                Debug.Log("ADDED GOLD");
                CloudVariables.set_value(CloudVariables.GOLD, CloudVariables.get_value(CloudVariables.GOLD) + 100);
                UpdateUI();
            }

            if (Input.GetKeyDown(KeyCode.Delete))
            {
                deleteSaveFunc();
            }
        }

        if(Swipe.swipeLeft)
        {
            // Swipes respect the buttons' interactable state, so they can't start a slide while
            // one is still running.
            if(forward.GetComponent<Button>().interactable)
                carouselBackward();
        }

		else if(Swipe.swipeRight)
		{
            if (backward.GetComponent<Button>().interactable)
                carouselForward();
		}

        // Polling handshake with ConnectivityChecker: status 0 starts a manual check, 1 waits, and
        // 2 means it finished. Both flags are reset before acting, so each request is dispatched
        // once.
        if (checkConnection == 1)
        {
            if (connectionChecker.manualCheckStatus == 0)
            {
                connectionChecker.checkConnectionManually();
            }

            else if (connectionChecker.manualCheckStatus == 1)
            {
                Debug.Log("MainSceneManager: Manual check of internet connection underway");
            }

            else if (connectionChecker.manualCheckStatus == 2)
            {
                checkConnection = 0;

                connectionChecker.manualCheckStatus = 0;

                if (ConnectivityChecker.getConnectionStatus() == 1)
                {
                    Debug.Log("MainSceneManager: Internet connection is OK, continuing normally");

                    // Buttons have stayed disabled since the initiate method; each action
                    // re-enables them itself, as does the call below.
                    switch (purchaseType)
                    {
                        case FREE_PACK:
                            claimFreePack();
                            break;
                        case PACK_WITH_GOLD:
                            buyPackWithGold();
                            break;
                        case PACK_WITH_MONEY:
                            buyPackWithRealMoney();
                            break;

                    }

                    enableButtons();

                }

                else
                {
                    Debug.Log("MainSceneManager: No internet connection!");

                    // Nothing is bought; purchaseType keeps its value until the next button press
                    // overwrites it.
                    enableButtons();
                }
            }
        }

        timer += Time.deltaTime;

        // Paused while a locked item is in the middle, because toggleLockedContentIcon hides the
        // buttons and blanks the timer then.
        if (timer >= 1.0f && showingLockedContent == false)
        {
            if (CloudVariables.get_value(CloudVariables.LOGIN_BONUS_USABLE) == 1)
            {
                showFree();
            }

            else
            {
                hideFree();

                int dayNumber = CloudVariables.get_value(CloudVariables.DAYNUMBER_OF_LAST_LOGIN_BONUS) + 1;
                DateTime now = DateTime.Now;
                DateTime nextMidnight = now.AddDays(1);
                nextMidnight = nextMidnight.AddSeconds(-nextMidnight.Second);
                nextMidnight = nextMidnight.AddMinutes(-nextMidnight.Minute);
                nextMidnight = nextMidnight.AddHours(-nextMidnight.Hour);
                TimeSpan remaining = nextMidnight - now;

                timerText.text = remaining.ToString();
            }

            timer = 0.0f;
        }

    }

    private void showFree()
    {
        freeButton.SetActive(true);
        notFreeButton.SetActive(false);
    }

    private void hideFree()
    {
        freeButton.SetActive(false);
        notFreeButton.SetActive(true);
    }

    /// <summary>
    /// The bonus-bar info button is left out, so it stays usable while a purchase is pending.
    /// </summary>
    private void disableButtons()
    {
        claimFree.interactable = false;
        buyWithGold.interactable = false;
        buyWithRealMoney.interactable = false;
        forward.interactable = false;
        backward.interactable = false;
        infoButtonPack.interactable = false;
    }

    public void enableButtons()
    {
        claimFree.interactable = true;
        buyWithGold.interactable = true;
        buyWithRealMoney.interactable = true;
        forward.interactable = true;
        backward.interactable = true;
        infoButtonPack.interactable = true;
    }

    private void initiateClaimFreePack()
    {
        disableButtons();

        purchaseType = FREE_PACK;
        checkConnection = 1;
    }

    private void initiatePurchaseWithGold()
    {
        disableButtons();

        purchaseType = PACK_WITH_GOLD;
        checkConnection = 1;
    }

    private void initiatePurchaseWithRealMoney()
    {
        disableButtons();

        purchaseType = PACK_WITH_MONEY;
        checkConnection = 1;
    }

    private void claimFreePack()
    {
        // Proceeds only if the card pool has room for 5 more cards; otherwise nothing is granted
        // and the buttons come back.
        if (CloudVariables.check_pool_size_availability(5))
        {
            int[] newCardPack;
            // add_to_pool can replace this through ref, and the result goes to showCardPack along
            // with the cards.
            bool[] duplicates = new bool[0];

            newCardPack = cardPackContent.getCardPackContent(1);
            // A false result only writes a log line; the flow continues the same way.
            if (CloudVariables.add_to_pool(newCardPack, ref duplicates)) { }

            else
            {
                Debug.Log("ShopManager: One or more duplicates exist");
            }

            // Clearing the flag makes the next one-second refresh switch the shop to the
            // countdown.
            CloudVariables.set_value(CloudVariables.LOGIN_BONUS_USABLE, 0);

            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gold", 1, "Currency", "ClaimedFreePack");

            playServices.SaveData();

            showCardPack(newCardPack, duplicates);

        }

        // Runs whether or not a pack was granted; the opened pack stays on screen until Update
        // dismisses it.
        enableButtons();
    }

    private void buyPackWithGold()
    {
        disableButtons();

        if (CloudVariables.check_pool_size_availability(5))
        {
            Debug.Log("ShopManager: Checking if player has enough gold to buy pack");

            // The pack costs 100 gold; with less, only a log line is written and nothing changes.
            if (CloudVariables.get_value(CloudVariables.GOLD) >= 100)
            {
                int[] newCardPack;
                bool[] duplicates = new bool[0];

                // With the counter at 4 the pack comes from tier 2 instead of 1.
                // increaseConcecutivePurchases below then takes 4 to 5, which wraps to 0.
                if (CloudVariables.get_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES) >= 4)
                {
                    Debug.Log("ShopManager: BOUGHT BETTER PACK WITH GOLD");

                    newCardPack = cardPackContent.getCardPackContent(2);

                    if (CloudVariables.add_to_pool(newCardPack, ref duplicates)) { }

                    else
                    {
                        Debug.Log("ShopManager: One or more duplicates exist");
                    }
                }

                else
                {
                    Debug.Log("ShopManager: BOUGHT PACK WITH GOLD");

                    newCardPack = cardPackContent.getCardPackContent(1);

                    if (CloudVariables.add_to_pool(newCardPack, ref duplicates)) { }

                    else
                    {
                        Debug.Log("ShopManager: One or more duplicates exist");
                    }
                    
                }

                int amountToSpend = 100;
                CloudVariables.set_value(CloudVariables.GOLD, CloudVariables.get_value(CloudVariables.GOLD) - amountToSpend);
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gold", amountToSpend, "Currency", "BoughtPack");

                // Runs after the gold is deducted and before the save, so the saved data includes
                // the new counter.
                increaseConcecutivePurchases();

                UpdateUI();

                playServices.SaveData();

                showCardPack(newCardPack, duplicates);
            }

            else
            {
                Debug.Log("ShopManager: NOT ENOUGH GOLD TO BUY PACK");
            }
        }

        enableButtons();
    }

    /// <summary>
    /// Starts the store purchase of the pack tier and saves. The cards are granted only when the
    /// store completes it, in IAPManager.ProcessPurchase.
    /// </summary>
    private void buyPackWithRealMoney()
    {
        disableButtons();

        if (CloudVariables.check_pool_size_availability(5))
        {
            // Chooses the tier by the same counter rule as the gold purchase; the counter isn't
            // changed here.
            if (CloudVariables.get_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES) >= 4)
            {
                Debug.Log("ShopManager: Starting buying process for BETTER pack with real money");
                purchaser.BuyBetterCardPack();
            }

            else
            {
                Debug.Log("ShopManager: Starting buying process for pack with real money");
                purchaser.BuyNormalCardPack();
            }

        }

        // Saves even when the pool was full and no store purchase started.
        playServices.SaveData();

        enableButtons();
    }

    /// <summary>
    /// The counter cycles from 0 to 4. Example: 3 becomes 4 and the bar fills to an X scale of 1.0;
    /// 4 becomes 5, which is stored as 0 and empties the bar.
    /// </summary>
    public void increaseConcecutivePurchases()
    {
        int concecutivePurchases = CloudVariables.get_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES);
        concecutivePurchases++;

        if (concecutivePurchases >= 5)
        {
            concecutivePurchases = 0;
            CloudVariables.set_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES, concecutivePurchases);
            Debug.Log("ShopManager: Reset concecutive purchases counter!");

        }

        else
        {
            CloudVariables.set_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES, concecutivePurchases);
            Debug.Log("ShopManager: Added to concecutive purchases counter, new value is : " + concecutivePurchases + "!");

        }

        // showBonusChest reads the stored value, so it must come after the set_value calls above.
        showBonusChest();
        drawConcecutivePurchaseBars(concecutivePurchases);
    }

    private void showBonusChest()
    {
        if (CloudVariables.get_value(CloudVariables.CONCECUTIVE_CARDPACK_PURCHASES) >= 4)
        {
            chest.SetActive(false);
            openChest.SetActive(true);
        }

        else
        {
            chest.SetActive(true);
            openChest.SetActive(false);
        }
    }

    /// <summary>
    /// Each purchase adds a quarter of the bar's X scale over one second. A call made while a tween
    /// is still running is dropped, so its value isn't drawn.
    /// </summary>
    private void drawConcecutivePurchaseBars(int concecutivePurchases)
    {
        if (animatingBars == 0)
        {
            animatingBars = 1;
            Debug.Log("ShopManager: Drawing " + concecutivePurchases + " bonus bars!");

            if (concecutivePurchases == 0)
            {
                Sequence s = DOTween.Sequence();
                s.Append(bar.DOScaleX(0.0f, 1.0f)).AppendCallback(stoppedDrawingBars);
            }

            else
            {
                Sequence s = DOTween.Sequence();
                s.Append(bar.DOScaleX(concecutivePurchases * 0.25f, 1.0f)).AppendCallback(stoppedDrawingBars);
            }

        }
    }

    private void stoppedDrawingBars()
    {
        animatingBars = 0;
    }

    private void deleteSaveFunc()
    {
        CloudVariables.erase_all_data("ShopManager");
        playServices.SaveData();
    }

    /// <summary>
    /// Hides the middle carousel item and dims the screen with an image that catches raycasts, so
    /// taps can't reach the shop behind it. Setting showingCardPack hands control to Update, which
    /// waits for animDone.
    /// </summary>
    public void showCardPack(int[] cards, bool[] duplicates)
    {
        playSound.playOnce(Sounds.CardPackSound);

        playSound.fadeOutMusic();

        carouselContents[2].SetActive(false);

        newPack = Instantiate(cardPack, GameObject.Find("PackHolder").transform);
        newPack.GetComponent<CardPackOpener>().showCards(cards, duplicates);

        GameObject.Find("Darkening").GetComponent<Image>().DOFade(0.7f, 1.0f);
        GameObject.Find("Darkening").GetComponent<Image>().raycastTarget = true;

        showingCardPack = 1;
    }

    /// <summary>
    /// Undoes showCardPack and destroys the opener instance; newPack keeps the destroyed reference
    /// until the next pack is shown.
    /// </summary>
    private void hideCardPack()
    {
        carouselContents[2].SetActive(true);

        GameObject.Find("Darkening").GetComponent<Image>().DOFade(0.0f, 1.0f);
        GameObject.Find("Darkening").GetComponent<Image>().raycastTarget = false;

        Destroy(newPack);

        showingCardPack = 0;

        playSound.fadeInMusic();
    }

    /// <summary>
    /// Slides every item right by 700 over transitionSpeed seconds, then snaps the last item to
    /// where the first one started. Example with items at -700, 0 and 700: they tween to 0, 700 and
    /// 1400, and the last then jumps to -700.
    /// </summary>
    private void carouselForward()
    {
        disableButtons();

        float posOfFirst;

        posOfFirst = carouselContents[0].GetComponent<RectTransform>().anchoredPosition.x;

        Sequence s = DOTween.Sequence();

        for (int i = 0; i < carouselContents.Count; i++)
        {
            s.Insert(0.0f, carouselContents[i].GetComponent<RectTransform>().
                DOAnchorPosX(carouselContents[i].GetComponent<RectTransform>().anchoredPosition.x + 700.0f, transitionSpeed));
        }

        s.Append(carouselContents[carouselContents.Count-1].GetComponent<RectTransform>().
            DOAnchorPosX(posOfFirst, 0.0f));

        // Buttons come back only after the tweens end, which blocks overlapping slides.
        s.AppendCallback(enableButtons);


        // The list is rotated from last to front right away, before the tweens play, so
        // toggleLockedContentIcon sees the new middle item.
        GameObject temp = carouselContents[carouselContents.Count - 1];
        carouselContents.Remove(temp);
        carouselContents.Insert(0, temp);

        toggleLockedContentIcon();

    }

    /// <summary>
    /// Moves the first item to 700 past the last one, rotates it to the end of the list, then
    /// slides every item left by 700. Example with -700, 0 and 700: the first item jumps to 1400,
    /// and after the slide the order is 0 at -700, 700 at 0 and the moved item at 700.
    /// </summary>
    private void carouselBackward()
    {
        for (int i = 0; i < carouselContents.Count; i++)
        {
            Debug.Log("First round: " + carouselContents[i]);
        }
        disableButtons();

        float posOfLast;

        posOfLast = carouselContents[carouselContents.Count - 1].GetComponent<RectTransform>().anchoredPosition.x;

        // The jump is instant and happens before the slide, so the wrapped item enters from the
        // right.
        carouselContents[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(posOfLast + 700.0f,
            carouselContents[0].GetComponent<RectTransform>().anchoredPosition.y);

        GameObject temp = carouselContents[0];
        carouselContents.Remove(temp);
        carouselContents.Insert(carouselContents.Count, temp);

        for (int i = 0; i < carouselContents.Count; i++)
        {
            Debug.Log("Middle round: " + carouselContents[i]);
        }

        Sequence s = DOTween.Sequence();

        for (int i = 0; i < carouselContents.Count; i++)
        {
            s.Insert(0.0f, carouselContents[i].GetComponent<RectTransform>().
              DOAnchorPosX(carouselContents[i].GetComponent<RectTransform>().anchoredPosition.x - 700.0f, transitionSpeed));
        }

        for (int i = 0; i < carouselContents.Count; i++)
        {
            Debug.Log("Final round: " + carouselContents[i]);
        }

        toggleLockedContentIcon();

        s.AppendCallback(enableButtons);

    }

    private void toggleLockedContentIcon()
    {
        // Every item but the pack offer, which starts in the middle (index 2), is locked.
        showingLockedContent = carouselContents[2] != packOffer;

        // While locked, the overlay fades in and catches taps, both pack buttons are hidden and
        // the timer text is blanked.
        if (showingLockedContent)
        {
            lockedContent.GetComponent<Image>().raycastTarget = true;
            lockedContent.GetComponent<Image>().DOFade(1.0f, 0.2f);
            
            freeButton.SetActive(false);
            notFreeButton.SetActive(false);

            timerTitle.text = "";
            timerText.text = "";

        }

        else
        {
            lockedContent.GetComponent<Image>().raycastTarget = false;
            lockedContent.GetComponent<Image>().DOFade(0.0f, 0.2f);

            // Both buttons are turned on here, and showFree or hideFree below leaves only the
            // right one active.
            freeButton.SetActive(true);
            notFreeButton.SetActive(true);

            // timerText stays empty until Update's next one-second refresh, which resumes now that
            // showingLockedContent is false.
            timerTitle.text = originalTitle;

            if (CloudVariables.get_value(CloudVariables.LOGIN_BONUS_USABLE) == 1)
            {
                showFree();
            }

            else
            {
                hideFree();
            }
           
        }
    }

    private void loadMainScene()
    {
        playSound.playOnce(Sounds.DecentClickSound);

        loadingScreen.setLevelToLoad("MainScene", 2);
    }

    private void sendTestScore()
    {

        playServices.SaveData();
    }
}
