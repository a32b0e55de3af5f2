/*
 * Lets a card be dragged between a pool area and a deck area while the active scene is
 * "DeckManagerNew", and keeps DeckManager's two card-type lists in step with each drop. Update
 * finds the scene objects, moves a pressed card with the cursor and records each frame whether the
 * cursor is over either area. OnPointerDown reads those flags to note where the drag began and the
 * card's index there. OnPointerUp uses the same flags to place the card, moves its type between
 * the lists when its area changed, and has DeckManager redraw both areas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class CardPuller : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    /// <summary>
    /// True from a press until its release; while true, Update moves the card to the cursor.
    /// </summary>
    private bool pressing;
    private Transform originalParent;
    private Vector3 cursorStart;
    private Vector3 currentPos;
    private Vector3 originalPos;
    /// <summary>
    /// Set every frame in the deck scene and cleared outside it; both pointer handlers do nothing
    /// while it is false.
    /// </summary>
    private bool activate;
    private bool initialized;
    private DeckVisualizer managerVisualizer;
    private DeckManager deckManager;
    private RectTransform poolArea;
    private RectTransform masterDeckArea;
    /// <summary>
    /// inPool and inMaster hold the cursor's area as of the last Update; the origin flags are
    /// copied from them on press and cleared after each release.
    /// </summary>
    private bool inPool;
    private bool inMaster;
    private bool originMaster;
    private bool originPool;
    /// <summary>
    /// Position of this card's type in the list it was dragged from; it is removed from that list
    /// only when the card changes area.
    /// </summary>
    private int indexInOriginalParent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (SceneManager.GetActiveScene().name == "DeckManagerNew")
        {
            // Clearing initialized on leaving the scene makes these lookups run again on the next
            // visit.
            if (!initialized)
            {
                deckManager = GameObject.Find("Scripts").GetComponent<DeckManager>();
                managerVisualizer = GameObject.Find("Scripts").GetComponent<DeckVisualizer>();
                poolArea = GameObject.Find("PoolArea").GetComponent<RectTransform>();
                masterDeckArea = GameObject.Find("DeckArea").GetComponent<RectTransform>();
                initialized = true;
            }
            activate = true;

            if (pressing)
            {
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(
                    Input.mousePosition.x, Input.mousePosition.y));
                // Resets local depth to zero after the world conversion, so the card stays in its
                // parent's plane.
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);

                Debug.Log("OriginPool: " + originPool + " OriginMaster: " + originMaster);


            }

            // Recomputed every frame, pressed or not, so the press and release handlers know the
            // cursor's area without their own hit tests.
            if (RectTransformUtility.RectangleContainsScreenPoint(poolArea, new Vector2(Input.mousePosition.x, Input.mousePosition.y), Camera.main))
            {
                inPool = true;
            }
            else
            {
                inPool = false;
            }

            if (RectTransformUtility.RectangleContainsScreenPoint(masterDeckArea, new Vector2(Input.mousePosition.x, Input.mousePosition.y), Camera.main))
            {
                inMaster = true;
            }
            else
            {
                inMaster = false;
            }
        }
        else
        {
            activate = false;
            initialized = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("CLICK");
        if (activate == true)
        {
            if (!pressing)
            {
                if (inPool == true)
                {
                    originPool = true;
                }
                if (inMaster == true)
                {
                    originMaster = true;
                }
                cursorStart = Input.mousePosition;
                originalPos = transform.position;
                pressing = true;
                originalParent = transform.parent;
                // The position is looked up by card type in the list the card was pressed in.
                // With duplicate types, IndexOf returns the first match, which has the same type.
                // If the type is in neither list, the index from the last drag stays.
                if (originPool == true && deckManager.poolList.IndexOf(this.gameObject.GetComponent<CardInterface>().get_card_type()) != -1)
                {
                    indexInOriginalParent = deckManager.poolList.IndexOf(this.gameObject.GetComponent<CardInterface>().get_card_type());
                }
                else if (originMaster == true && deckManager.deckList.IndexOf(this.gameObject.GetComponent<CardInterface>().get_card_type()) != -1)
                {
                    indexInOriginalParent = deckManager.deckList.IndexOf(this.gameObject.GetComponent<CardInterface>().get_card_type());
                }
                // Moving under the Canvas detaches the card from its area while it follows the
                // cursor.
                transform.SetParent(GameObject.Find("Canvas").transform);
                
            }
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        if (activate == true)
        {
            // Clearing pressing first stops Update from moving the card after the release.
            pressing = false;

            //Dropped in pool, activate == true
            if(inPool == true)
            {
                // Pool is tested first, so where both areas contain the cursor the drop counts for
                // the pool.
                Debug.Log("Dropped in pool, master: " + originMaster);
                transform.SetParent(GameObject.Find("PoolPos").transform);
                transform.position = GameObject.Find("PoolPos").transform.position;
                // Only a card from the deck changes the lists; a pool-to-pool drop just snaps the
                // card to PoolPos.
                if (originMaster == true)
                {
                    Debug.Log("Saved in pool");
                    deckManager.poolList.Add(this.gameObject.GetComponent<CardInterface>().get_card_type());
                    // Removes by the index saved on press: a type found at deck index 3 leaves
                    // slot 3 and is appended to the pool's end.
                    deckManager.deckList.RemoveAt(indexInOriginalParent);
                }
            }


            //Dropped in deck, activate == true
            else if (inMaster == true && deckManager.deckList.Count < 20)
            {
                // Reached only while the deck holds fewer than 20 types; with 20, a pool card
                // dropped here falls to the reset branch.
                Debug.Log("Dropped in deck, pool: " + originPool);
                transform.SetParent(GameObject.Find("MasterDeckPos").transform);
                transform.position = GameObject.Find("MasterDeckPos").transform.position;
                if (originPool == true)
                {
                    Debug.Log("Saved in deck");
                    deckManager.deckList.Add(this.gameObject.GetComponent<CardInterface>().get_card_type());
                    Debug.Log("Index in parent: " + indexInOriginalParent + "PoolList count: " + deckManager.poolList.Count);
                    deckManager.poolList.RemoveAt(indexInOriginalParent);
                }
            }
            // A drop outside both areas, or on a full deck, goes back to its place.
            else
            {
                Debug.Log("Reset back to parent");
                transform.SetParent(originalParent);
                transform.position = originalPos;
            }

            deckManager.visualize();
            // The press handler only sets these true, so clearing them here lets the next press
            // record a fresh origin.
            originMaster = false;
            originPool = false;
        }
    }

}
