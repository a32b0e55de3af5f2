/*
 * Replaces the notice panel's text with an apology when cloud flags show the player's saved cards
 * exceeded copy limits. The deck flag is checked first because its message also covers the pool
 * removal and adds the deck reset line. If neither flag is set, the text assigned in the scene is
 * left unchanged.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class NoticeScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector; Awake writes to it without a null check.
    /// </summary>
    [SerializeField]
    private Text noticeText;

    // Awake runs when the panel is instantiated, before MainSceneManager clears the flags.
    void Awake()
    {
        if(CloudVariables.ILLEGAL_DECK)
        {
            noticeText.text = "The maximum number of cards of the same type is now:\n<size=45><i><color=#efefef>Common</color>, <color=#5ab3ff>Rare</color>, <color=#7e49ea>Epic</color> x 3\n<color=#fcff19>Legendary</color> x 1</i></size>\nCards exceeding this amount have been removed from your pool!\nYour deck contained these cards, and has been reset!\nOur sincere apologies for the inconvenience!" ;
        }
        else if(CloudVariables.ILLEGAL_POOL)
        {
            noticeText.text = "The maximum number of cards of the same type is now:\n<size=45><i><color=#efefef>Common</color>, <color=#5ab3ff>Rare</color>, <color=#7e49ea>Epic</color> x 3\n<color=#fcff19>Legendary</color> x 1</i></size>\nCards exceeding this amount have been removed from your pool!\nOur sincere apologies for the inconvenience!";
        }
    }
}
