using UnityEngine;
using UnityEngine.UI;

public class SkipTurnPanel : MonoBehaviour
{

    private GameObject yesButton;
    private GameObject noButton;

    private Button closeButtonBG;

    private BattleManager battle;

    // Start is called before the first frame update
    void Start()
    {

        battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();

        closeButtonBG = GameObject.Find("PanelBG").GetComponent<Button>();
        closeButtonBG.onClick.AddListener(ClosePanel);

        yesButton = GameObject.Find("YesButton");
        noButton = GameObject.Find("NoButton");

        yesButton.GetComponent<Button>().onClick.AddListener(confirm);
        noButton.GetComponent<Button>().onClick.AddListener(ClosePanel);
        
    }

    /// <summary>
    /// The card is added before the state switches to 8, which marks the skip.
    /// </summary>
    void confirm()
    {

        battle.add_card_because_turn_skip();

        // Make register it as skip state
        battle.set_battle_state(8);

        // Close the panel
        ClosePanel();

    }

    // Called if you touch the panel close button, ALTERNATIVELY the background image
    void ClosePanel()
    {

        // This message also appears after a confirmed skip, since confirm closes through here too.
        Debug.Log("SkipTurnPanel: Cancelled skip");

        GameObject.Find("Main Camera").GetComponent<GoAndSkipButton>().closeInfoPanel();

    }


}
