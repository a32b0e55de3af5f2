/*
 * Tells taps from long presses on cards, hit-testing through two cameras. A press on an object
 * with CardInterface moves the state from NOT_RAYCASTING to RAYCASTING. A release within
 * CLICKLIMIT publishes the card in static fields that get_clicked_card hands out once, and a hold
 * past INFOLIMIT opens an info screen that stays until release. Moving the cursor off the card
 * cancels the press.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeckManagerCardPicker : MonoBehaviour
{

    /// <summary>
    /// One Update can pass through several states in order, so a press starts timing in the same
    /// frame it is detected.
    /// </summary>
    private enum STATES { NOT_RAYCASTING, RAYCASTING, INFO_SCREEN };

    private Camera main_camera;
    private Camera pool_camera;

    private GameObject target_card;
    private float timer;
    private STATES state;
    /// <summary>
    /// A release between 0.12 s and 0.8 s is neither a tap nor a hold; the next press starts anew.
    /// </summary>
    private const float CLICKLIMIT = 0.12f;
    private const float INFOLIMIT = 0.8f;

    /// <summary>
    /// Static, so the tapped card is shared by all instances and can be read without a reference to
    /// this component.
    /// </summary>
    private static bool clicked_card_available;
    private static GameObject clicked_card;

    public GameObject info_screen_background;
    public GameObject card_prefab;
    private GameObject card;

    public GameObject cardinfotext;
    /// <summary>
    /// Card type the info screen shows, set when a hold passes INFOLIMIT.
    /// </summary>
    private int infocard = -1;


    // Use this for initialization
    void Start()
    {
        main_camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        pool_camera = GameObject.Find("Pool Camera").GetComponent<Camera>();

        state = STATES.NOT_RAYCASTING;
    }

    // Update is called once per frame
    void Update()
    {

        if (state == STATES.NOT_RAYCASTING)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // This local shadows the static clicked_card; the static field is written only
                // through the class name.
                GameObject clicked_card = raycast_cards();
                if (clicked_card != null)
                {

                    CardInterface cardinterface = clicked_card.GetComponent<CardInterface>();
                    if (cardinterface != null)
                    {
                        state = STATES.RAYCASTING;
                        target_card = clicked_card;
                        timer = 0;
                        DeckManagerCardPicker.clicked_card = null;
                        // Drops any tap not yet collected, so a new press discards it.
                        DeckManagerCardPicker.clicked_card_available = false;
                    }

                }
            }
        }

        if (state == STATES.RAYCASTING)
        {
            if (Input.GetMouseButton(0))
            {
                GameObject clicked_card = raycast_cards();

                // Any other hit, or none, ends tracking, so dragging off a card gives neither a
                // tap nor the info screen.
                if (clicked_card != target_card)
                {
                    state = STATES.NOT_RAYCASTING;
                    target_card = null;
                    timer = 0;
                }
                else
                {
                    timer += Time.deltaTime;
                    // Strictly greater, so a hold of exactly 0.8 s is not yet enough.
                    if (timer > INFOLIMIT)
                    {
                        state = STATES.INFO_SCREEN;

                        infocard = target_card.GetComponent<CardInterface>().get_card_type();

                        DeckManagerCardPicker.clicked_card = null;
                        DeckManagerCardPicker.clicked_card_available = false;


                        open_info_screen();
                    }
                }
            }
            else
            {
                // At 60 fps, releasing after 5 held frames gives about 0.083 s and counts as a
                // tap; after 10 frames, about 0.167 s, it does nothing.
                if (timer < CLICKLIMIT)
                {
                    DeckManagerCardPicker.clicked_card = target_card;
                    DeckManagerCardPicker.clicked_card_available = true;
                }
                state = STATES.NOT_RAYCASTING;
                target_card = null;
                timer = 0;
            }
        }



        if (state == STATES.INFO_SCREEN)
        {
            if (!Input.GetMouseButton(0))
            {
                close_info_screen();

                state = STATES.NOT_RAYCASTING;
                target_card = null;
                timer = 0;
            }
        }

    }

    /// <summary>
    /// Tries the main camera first, then the pool camera, each within 20 units, and returns any
    /// object hit; callers check for CardInterface or compare with the target.
    /// </summary>
    GameObject raycast_cards()
    {
        RaycastHit hit;
        Ray ray = main_camera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit, 20.0f))
        {
            return hit.collider.gameObject;
        }

        ray = pool_camera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit, 20.0f))
        {
            return hit.collider.gameObject;
        }

        return null;
    }

    public static bool get_clicked_card_available()
    {
        return clicked_card_available;
    }

    /// <summary>
    /// Consumes the tap by clearing the flag and the field, so a second call returns null until
    /// another tap.
    /// </summary>
    public static GameObject get_clicked_card()
    {
        clicked_card_available = false;
        GameObject output = clicked_card;
        clicked_card = null;
        return output;
    }

    private void open_info_screen()
    {
        Debug.Log("ALOITETAAN INFORUUTU kortille:" + infocard);

        info_screen_background.SetActive(true);


        card = (GameObject)Instantiate(card_prefab);

        CardInterface cardinterface = card.GetComponent<CardInterface>();

        cardinterface.visualize(infocard, false);
        cardinterface.set_layer_in_front_of_ui(-2000);
        cardinterface.move("InfoScreenCardPosition", 1, 0, 0);

        // Lists the info lines of each of the nine keywords the card has, one per line, with a
        // blank line after each keyword's block.
        string output = string.Empty;
        CardDatabase.keyword[] keywords = { CardDatabase.keyword.GHOST, CardDatabase.keyword.GUARDBREAK, CardDatabase.keyword.LIFESTEAL, CardDatabase.keyword.CHAKRA, CardDatabase.keyword.DRAW, CardDatabase.keyword.BLOCK, CardDatabase.keyword.MIRROR, CardDatabase.keyword.SCRAMBLE, CardDatabase.keyword.SYNERGY};
        for (int i = 0; i < keywords.Length; i++)
        {
            if (cardinterface.get_keyword(keywords[i]))
            {
                string[] info = CardDatabase.get_keyword_info(keywords[i]);
                for (int j = 0; j < info.Length; j++)
                {
                    output += info[j];
                    output += "\n";
                }
                output += "\n";
            }
        }

        cardinfotext.GetComponent<Text>().text = output;

    }

    private void close_info_screen()
    {
        Debug.Log("LOPETETAAN INFORUUTU kortille:" + infocard);

        info_screen_background.SetActive(false);

        // Destroys the copy made in open_info_screen; the pressed card itself is left as it is.
        Destroy(card);
    }
}
