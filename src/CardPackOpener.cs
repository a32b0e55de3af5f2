/*
 * Plays a card-pack opening as a chain of DOTween callbacks. showCards stores the card ids and
 * flags and caches the five slot layouts, then Update starts the pack tween. Flash swaps the pack
 * for cards that follow the slots, FadeOut parts the knots, and ShowCards spreads and shrinks the
 * slots. DoneMoving and RemoveDuplicates add gold piles where flagged, then animDone becomes 1,
 * and HideCards destroys the cards and piles and restores the slots for the next opening. Per-slot
 * arrays are indexed 0 to 4 in step with Slot_0 to Slot_4.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CardPackOpener : MonoBehaviour
{
    [SerializeField] GameObject knotLeft;
    [SerializeField] GameObject knotRight;
    [SerializeField] GameObject cardPack;
    [SerializeField] GameObject flash;
    [SerializeField] GameObject slash;
    [SerializeField] GameObject emptyCard;
    [SerializeField] GameObject goldPile;
    private GameObject[] slots = new GameObject[5];
    private GameObject[] cards = new GameObject[5];
    private GameObject[] goldPiles = new GameObject[5];

    private int[] cardIndexes;
    private bool[] duplicates;

    /// <summary>
    /// Slot layout captured in showCards before any tween moves or shrinks the slots, and written
    /// back by HideCards.
    /// </summary>
    private Vector3[] slotPositions = new Vector3[5];
    private Vector3[] slotScales = new Vector3[5];

    /// <summary>
    /// Set by showCards and cleared by the next Update, so each showCards call starts the sequence
    /// once.
    /// </summary>
    private bool startAnim = false;

    /// <summary>
    /// Becomes 1 once the last stage has run; nothing here sets it back to 0.
    /// </summary>
    public int animDone = 0;

    /// <summary>
    /// Both arrays need at least five entries, one per slot, and the Slot_0 to Slot_4 objects must
    /// exist in the scene, or the caching lines below fail on a null transform.
    /// </summary>
    public void showCards(int[] cards, bool[] dupes) {
        this.duplicates = dupes;
        slots[0] = GameObject.Find("Slot_0");
        slots[1] = GameObject.Find("Slot_1");
        slots[2] = GameObject.Find("Slot_2");
        slots[3] = GameObject.Find("Slot_3");
        slots[4] = GameObject.Find("Slot_4");

        slotPositions[0] = slots[0].transform.localPosition;
        slotPositions[1] = slots[1].transform.localPosition;
        slotPositions[2] = slots[2].transform.localPosition;
        slotPositions[3] = slots[3].transform.localPosition;
        slotPositions[4] = slots[4].transform.localPosition;

        slotScales[0] = slots[0].transform.localScale;
        slotScales[1] = slots[1].transform.localScale;
        slotScales[2] = slots[2].transform.localScale;
        slotScales[3] = slots[3].transform.localScale;
        slotScales[4] = slots[4].transform.localScale;

        DisableFlash();

        this.cardIndexes = cards;
        startAnim = true;
    }

    private void Update()
    {
        if (startAnim)
        {
            startAnim = false;
            // The pack rises to anchored y 0 while scaling to 0.6, both over 2 seconds because
            // Insert at 0 runs them together; then the flash shows for 0.1 seconds before FadeOut.
            Sequence anim = DOTween.Sequence()
                .Append(GameObject.Find("Pack").GetComponent<RectTransform>().DOAnchorPosY(0, 2))
                .Insert(0, GameObject.Find("Pack").GetComponent<RectTransform>().DOScale(0.6f, 2f))
                .AppendCallback(Flash)
                .AppendInterval(0.1f)
                .AppendCallback(DisableFlash)
                .AppendCallback(FadeOut);
        }
    }
    
    private void Flash()
    {
        flash.SetActive(true);
        slash.SetActive(true);
        cardPack.SetActive(false);

        // Zero-duration tweens place both knots at x -70 at once, the start point for FadeOut's
        // slide.
        knotLeft.GetComponent<RectTransform>().DOAnchorPosX(-70, 0);
        knotRight.GetComponent<RectTransform>().DOAnchorPosX(-70, 0);

        for (int i = 0; i < 5; i++)
        {
            Debug.Log("CardPackOpener: Instantiating card: " + cardIndexes[i]);
            cards[i] = Object.Instantiate(emptyCard);
            cards[i].GetComponent<CardInterface>().visualize(cardIndexes[i], false);
            cards[i].GetComponent<CardInterface>().move(slots[i].name,0,0,0);
            // Each card follows its slot's transform, so the later slot tweens carry the cards
            // along.
            cards[i].GetComponent<CardVisualizer>().set_follow_target(slots[i].transform);
        }
    }

    private void DisableFlash()
    {
        flash.SetActive(false);
        slash.SetActive(false);
    }

    private void FadeOut()
    {
        // Both knots slide to x -600 and 600 and fade out together over 1 second; ShowCards runs
        // only after that.
        Sequence move = DOTween.Sequence()
            .Append(knotLeft.GetComponent<RectTransform>().DOAnchorPosX(-600, 1))
            .Insert(0, knotRight.GetComponent<RectTransform>().DOAnchorPosX(600, 1))
            .Insert(0, knotLeft.GetComponent<Image>().DOFade(0, 1))
            .Insert(0, knotRight.GetComponent<Image>().DOFade(0, 1))
            .AppendCallback(ShowCards);
    }

    private void ShowCards()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            // Slots go to fixed world positions, the four corners of a 2.8-wide, 6.4-tall
            // rectangle with slot 2 in the centre, all over 1 second.
            switch (i)
            {
                case 0:
                    slots[i].transform.DOMove(new Vector3(-1.4f, 3.2f, 0f), 1);
                    break;
                case 1:
                    slots[i].transform.DOMove(new Vector3(1.4f, 3.2f, 0f), 1);
                    break;
                case 2:
                    slots[i].transform.DOMove(new Vector3(-0f, 0f, 0f), 1);
                    break;
                case 3:
                    slots[i].transform.DOMove(new Vector3(-1.4f, -3.2f, 0f), 1);
                    break;
                case 4:
                    // Only slot 4's tween carries the DoneMoving callback; all five moves last 1
                    // second, so they end together.
                    Sequence move = DOTween.Sequence()
                        .Append(slots[i].transform.DOMove(new Vector3(1.4f, -3.2f, 0f), 1))
                        .AppendCallback(DoneMoving);
                    break;
            }
            // The target is 55% of the scale read now; because HideCards restores the cached
            // scales, repeated openings don't shrink the slots further.
            slots[i].transform.DOScaleX(slots[i].transform.localScale.x * 0.55f, 1);
            slots[i].transform.DOScaleY(slots[i].transform.localScale.y * 0.55f, 1);
        }
    }

    private void DoneMoving()
    {
        Debug.Log("DONE");
        for (int i = 0; i < slots.Length; i++)
        {
            // Each card gets the move call again with its slot name and the values 3, 1, 0, then
            // RemoveDuplicates runs after a 1 second wait.
            cards[i].GetComponent<CardInterface>().move(slots[i].name, 3, 1, 0);
        }
        Sequence flip = DOTween.Sequence()
            .AppendInterval(1)
            .AppendCallback(RemoveDuplicates);
    }

    private void RemoveDuplicates()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            // Acts on slots whose flag is false: the card is darkened and a gold pile placed at
            // the slot shows an amount picked by the card's rarity.
            if (!(duplicates[i]))
            {
                Debug.Log("CardPackOpener: Duplicates found");
                GameObject pile = Object.Instantiate(goldPile);
                this.goldPiles[i] = pile;
                pile.transform.position = slots[i].transform.position;

                //make Unchoosable anim
                cards[i].GetComponent<CardVisualizer>().darken(0.4f,0.5f);

                int cardRarity = CardDatabase.get_card_rarity(cardIndexes[i]);
                Debug.Log("Card with index " + cardIndexes[i] +  " should be of rarity " + cardRarity);

                // Rarities 1 to 4 map to +5, +10, +25 and +100; any other rarity leaves the pile
                // prefab's own label text.
                switch (cardRarity)
                {
                    case 1:
                        goldPiles[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = "EXTRA\n+5";
                        break;
                    case 2:
                        goldPiles[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = "EXTRA\n+10";
                        break;
                    case 3:
                        goldPiles[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = "EXTRA\n+25";
                        break;
                    case 4:
                        goldPiles[i].transform.GetChild(0).GetChild(0).GetComponent<TextMesh>().text = "EXTRA\n+100";
                        break;
                }

                // Each pile waits 0.5 seconds, then tweens its x scale to 1 over 0.5 seconds.
                Sequence grow = DOTween.Sequence()
                    .PrependInterval(0.5f)
                    .Append(pile.transform.DOScaleX(1, 0.5f));
            }
        }
        // animDone is set 0.5 seconds after this call, while pile growth runs until 1 second.
        Sequence restart = DOTween.Sequence()
            .PrependInterval(0.5f)
            .AppendCallback(AnimDone);
    }

    private void AnimDone()
    {
        this.animDone = 1;
    }
    /// <summary>
    /// Needs a prior showCards, because the slot references and the cached layout are set there.
    /// </summary>
    public void HideCards()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            Destroy(cards[i]);
            if(goldPiles[i] != null)
            {
                Destroy(goldPiles[i]);
            }
        }
        slots[0].transform.localPosition = slotPositions[0];
        slots[1].transform.localPosition = slotPositions[1];
        slots[2].transform.localPosition = slotPositions[2];
        slots[3].transform.localPosition = slotPositions[3];
        slots[4].transform.localPosition = slotPositions[4];
        slots[0].transform.localScale = slotScales[0];
        slots[1].transform.localScale = slotScales[1];
        slots[2].transform.localScale = slotScales[2];
        slots[3].transform.localScale = slotScales[3];
        slots[4].transform.localScale = slotScales[4];
    }


}
