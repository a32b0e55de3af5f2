/*
 * Runs the reward screen. The object carrying this script accelerates toward the ChestPoint
 * anchor, then smoke and a spinning star appear and its button is enabled. Clicking the Chest
 * button opens the chest and deals three random cards into Slot1 to Slot3, each moving up to its
 * own point. Clicking a slot adds that card's type to the player's pool, destroys the shown cards
 * and starts loading MainScene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardManager : MonoBehaviour
{
    private LoadingScreen loadingScreen;
    private Button loadButton;

    private Button chestButton;
    private Vector2 endPoint;
    /// <summary>
    /// Grows by 20% every frame while moving, so the step accelerates: 100, 120, 144 units per
    /// second over the first frames.
    /// </summary>
    private float speed = 100f;
    /// <summary>
    /// moving stays true until arrival; doneMoving then stays true so the star keeps spinning.
    /// </summary>
    bool moving = true;
    private GameObject smoke;
    GameObject star;
    private GameObject slot1;
    private GameObject slot2;
    private GameObject slot3;
    private GameObject chestOpen;
    private GameObject chestLid;
    private GameObject chestImage;

    private Button slot1Button;
    private Button slot2Button;
    private Button slot3Button;

    private Animator smokeAnim;
    private bool doneMoving = false;

    public GameObject cardPrefab;
    
    List<GameObject> showCards = new List<GameObject>();

    private PlayerInfo playerInfo;

    /// <summary>
    /// CardMover components of Slot1 to Slot3 in that order, indexed like the card loop in
    /// showRewardCards.
    /// </summary>
    private CardMover[] slots;

    private Text infoMessage;

    // Start is called before the first frame update
    void Start()
    {
        chestOpen = GameObject.Find("ChestOpen");
        chestLid = GameObject.Find("ChestOpenLid");
        chestImage = GameObject.Find("ChestImage");
        infoMessage = GameObject.Find("InfoMessage").GetComponent<Text>();

        loadingScreen = GameObject.Find("GameManager").GetComponent<LoadingScreen>();
        slot1 = GameObject.Find("Slot1");
        slot2 = GameObject.Find("Slot2");
        slot3 = GameObject.Find("Slot3");

        slot1Button = slot1.GetComponent<Button>();
        slot2Button = slot2.GetComponent<Button>();
        slot3Button = slot3.GetComponent<Button>();

        slot1Button.onClick.AddListener(click1);
        slot2Button.onClick.AddListener(click2);
        slot3Button.onClick.AddListener(click3);

        slots = new CardMover[]{
            slot1.GetComponent<CardMover>(),
            slot2.GetComponent<CardMover>(),
            slot3.GetComponent<CardMover>()
        };

        // The slots were looked up above before being hidden, since GameObject.Find skips inactive
        // objects.
        slot1.SetActive(false);
        slot2.SetActive(false);
        slot3.SetActive(false);

        chestOpen.SetActive(false);
        chestLid.SetActive(false);

        chestButton = GameObject.Find("Chest").GetComponent<Button>();
        chestButton.onClick.AddListener(loadRewards);

        playerInfo = GameObject.Find("GameManager").GetComponent<PlayerInfo>();

        endPoint = GameObject.Find("ChestPoint").GetComponent<RectTransform>().anchoredPosition;

        star = GameObject.Find("Star");
        star.SetActive(false);

        smoke = GameObject.Find("Smoke");
        smokeAnim = smoke.GetComponent<Animator>();
        smoke.SetActive(false);

        loadButton = gameObject.GetComponent<Button>();
        // Disabling the Button component keeps it from reacting until Update sees the arrival.
        loadButton.enabled = false;

        loadingScreen.preloadLoadingScreen();
    }

    // Update is called once per frame
    void Update()
    {
        if(moving) {
        gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.MoveTowards(
            gameObject.GetComponent<RectTransform>().anchoredPosition,
            endPoint,
            speed * Time.deltaTime
        );
        speed *= 1.2f;
        }

        

        // Arrival means a distance under 0.01; the moving check lets the arrival block run only
        // once.
        if(Vector2.Distance(
            gameObject.GetComponent<RectTransform>().anchoredPosition,
            endPoint) < 0.01f && moving) {
                Debug.Log("Me: " + gameObject.GetComponent<RectTransform>().anchoredPosition + " Point: " + endPoint);
                smoke.SetActive(true);
                smokeAnim.Play("Smoke");
                star.SetActive(true);
                loadButton.enabled = true;
                moving = false;
                doneMoving = true;
            }

        if(doneMoving) {
            // Turns the star 1 degree per frame, so its speed follows the frame rate.
            star.transform.Rotate(new Vector3(0f,0f,-1f));
        }
    }

    private void showRewardCards(int Amount) {
        // End x starts at -346 and steps by 300, giving end points (-346, 700), (-46, 700) and
        // (254, 700) for the three cards.
        float xPos = -300;
        xPos-=46;
        float scale=2.37f;
        // Amount must be 3 or less, the number of slots.
        for(int i = 0; i < Amount; i++) {
            GameObject slot = Instantiate(cardPrefab);
            // Random.Range with ints excludes the upper bound, so ids run from 1 to
            // getDatabaseCount() inclusive.
            slot.GetComponent<CardInterface>().visualize(Random.Range(1, CardDatabase.getDatabaseCount() + 1),false);

            switch(i) {
                case 0:
                    slot.transform.SetParent(slot1.transform);
                    slot.transform.localPosition = slot1.transform.GetComponent<RectTransform>().anchoredPosition;
                    slot1.SetActive(true);
                    break;
                case 1:
                    slot.transform.SetParent(slot2.transform);
                    slot.transform.localPosition = slot2.transform.GetComponent<RectTransform>().anchoredPosition;
                    slot2.SetActive(true);
                    break;
                case 2:
                    slot.transform.SetParent(slot3.transform);
                    slot.transform.localPosition = slot3.transform.GetComponent<RectTransform>().anchoredPosition;
                    slot3.SetActive(true);
                    break;
            }

            // x and y grow by 2.37 times, while z is set to 10 outright.
            slot.transform.localScale = new Vector3(
                slot.transform.localScale.x*scale,
                slot.transform.localScale.y*scale,
                10
            );
            
            slot.AddComponent<RectTransform>();
            slot.AddComponent<CanvasRenderer>();

            slot.GetComponent<CardInterface>().set_layer(i);

            // Each slot's CardMover is told to run to its single end point at speed 2000.
            slots[i].setCustomValues(true);
            slots[i].setOnePoint(true);
            slots[i].setEndPoint(new Vector2(xPos,700));
            slots[i].setSpeed(2000);
            slots[i].setRunning();

            showCards.Add(slot);

            xPos+=300;
        }
    }

    /// <summary>
    /// Swaps the closed chest image for the open chest and lid before dealing three cards.
    /// </summary>
    public void loadRewards() {
        infoMessage.text = "Choose one!";
        loadButton.interactable = false;

        chestImage.SetActive(false);
        chestOpen.SetActive(true);
        chestLid.SetActive(true);

        showRewardCards(3);
    }

    public void clearRewards() {
        foreach(GameObject g in showCards) {
            Destroy(g);
        }
    }

    /// <summary>
    /// Reads the card from the slot's first child, the card parented there by showRewardCards,
    /// before clearRewards destroys it.
    /// </summary>
    private void click1() {
        playerInfo.addToPool(slot1.transform.GetChild(0).GetComponent<CardInterface>().get_card_type());
        Debug.Log(slot1.transform.GetChild(0).GetComponent<CardInterface>().get_card_type());
        clearRewards();
        loadNextScene();
    }
    private void click2() {
        playerInfo.addToPool(slot2.transform.GetChild(0).GetComponent<CardInterface>().get_card_type());
        Debug.Log(slot2.transform.GetChild(0).GetComponent<CardInterface>().get_card_type());
        clearRewards();
        loadNextScene();
    }
    private void click3() {
        playerInfo.addToPool(slot3.transform.GetChild(0).GetComponent<CardInterface>().get_card_type());
        Debug.Log(slot3.transform.GetChild(0).GetComponent<CardInterface>().get_card_type());
        clearRewards();
        loadNextScene();
    }

    /// <summary>
    /// Loading goes through LoadingScreen with the arguments MainScene and 1.
    /// </summary>
    private void loadNextScene() {
        loadingScreen.setLevelToLoad("MainScene", 1);
    }
}
