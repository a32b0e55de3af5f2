/*
 * Manages a group of slot images. Start makes each direct child's Image nearly transparent, looks
 * up the BattleManager, and disables four images found by name anywhere in the scene. fadeIn and
 * fadeOut then set the alpha of every Image in the hierarchy to fully opaque or fully transparent.
 * The slotted flags, card references and pressing are public fields for other scripts; none of the
 * methods here read or write them, and slotted has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotHandler : MonoBehaviour
{

    public bool slotted1;
    public bool slotted2;
    public bool slotted3;
    public bool slotted4;
    public bool pressing;

    private Image image1;
    private Image image2;
    private Image image3;
    private Image image4;

    public GameObject slottedCard1;
    public GameObject slottedCard2;
    public GameObject slottedCard3;
    public GameObject slottedCard4;

    private BattleManager battleManager;


    // Use this for initialization
    void Start()
    {
        // Touches only direct children, and each one needs an Image, because its color is read
        // without a null check.
        foreach (Transform child in transform)
        {
            Color c = child.GetComponent<Image>().color;
            c.a = 0.01f;
            child.GetComponent<Image>().color = c;
        }

        battleManager = GameObject.Find("BattleManager").GetComponent<BattleManager>();

        // These are found by name across the whole scene, not under this object.
        image1 = GameObject.Find("Image1").GetComponent<Image>();
        image2 = GameObject.Find("Image2").GetComponent<Image>();
        image3 = GameObject.Find("Image3").GetComponent<Image>();
        image4 = GameObject.Find("Image4").GetComponent<Image>();

        image1.enabled = false;
        image2.enabled = false;
        image3.enabled = false;
        image4.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void fadeIn()
    {
        // Unlike the loop in Start, this includes this object's own Image and nested descendants;
        // by default it skips inactive objects.
        Image[] children = GetComponentsInChildren<Image>();

        foreach (Image child in children)
        {
            Color c = child.color;
            c.a = 1;
            child.color = c;
        }
    }

    public void fadeOut()
    {
        Image[] children = GetComponentsInChildren<Image>();

        foreach (Image child in children)
        {
            Color c = child.color;
            c.a = 0;
            child.color = c;
        }
    }

    public void slotted(GameObject slottedCard, int slotIndex)
    {

    }
}
