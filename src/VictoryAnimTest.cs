/*
 * Plays a test victory animation with DOTween. Space resets both UI rects and runs a sequence in
 * order: the player drops, bounces back up a little, then the mask slides right. A stops the
 * sequence and resets the rects.
 */
using UnityEngine;
using DG.Tweening;

public class VictoryAnimTest : MonoBehaviour {
    private RectTransform maskRect;
    private RectTransform playerRect;
    [SerializeField]
    private GameObject mask;
    [SerializeField]
    private GameObject player;
    public float speed = 0.5f;
    public float dropSpeed = 0.3f;
    // The running sequence, killed before a replay or a reset.
    private DG.Tweening.Sequence mySequence;
    private void Start()
    {
        maskRect = mask.GetComponent<RectTransform>();
        playerRect = player.GetComponent<RectTransform>();

        DG.Tweening.DOTween.Init();

    }

    private void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            mySequence?.Kill();
            maskRect.anchoredPosition = new Vector2(0, 195);
            playerRect.anchoredPosition = new Vector2(0, 0);
            mySequence = DG.Tweening.DOTween.Sequence();
            // The player overshoots to 100 below its own height, then settles at -height in a
            // third of dropSpeed. With 0.3 that is 0.1 s.
            mySequence.Append(playerRect.DOAnchorPosY(-playerRect.rect.height - 100, dropSpeed));
            mySequence.Append(playerRect.DOAnchorPosY(-playerRect.rect.height, dropSpeed / 3));            
            // The mask slides right by its own width, which reveals or uncovers what it covered.
            mySequence.Append(maskRect.DOAnchorPosX(maskRect.rect.width, speed));
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            mySequence?.Kill();
            playerRect.anchoredPosition = new Vector2(0, 0);
            maskRect.anchoredPosition = new Vector2(0, 195);
        }
    }
}
