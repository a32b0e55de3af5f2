using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's buttons: Go ends the choosing of cards, Skip opens the skip-turn panel (both only
/// while cards are being chosen) and Options opens the battle options panel. A panel is a prefab
/// made under the canvas when opened and destroyed by closeInfoPanel, so its Start runs on every
/// opening.
/// </summary>
public class GoAndSkipButton : MonoBehaviour
{
    public GameObject canvas;
    public GameObject skipTurnPanel;
    public GameObject optionsPanel;

    private GameObject info;
    private BattleManager battle;
    private PlaySound playSound;

    void Start()
    {
        battle = GameObject.Find("BattleManager").GetComponent<BattleManager>();
        playSound = GameObject.Find("GameManager").GetComponent<PlaySound>();

        GameObject.Find("GoButton").GetComponent<Button>().onClick.AddListener(go);
        GameObject.Find("SkipButton").GetComponent<Button>().onClick.AddListener(skip);
        GameObject.Find("OptionsButton").GetComponent<Button>().onClick.AddListener(options);
    }

    private void go()
    {
        if (battle.get_battle_state() == BattleManager.STATE_CHOOSING_CARDS)
        {
            playSound.playOnce(GameSounds.BUTTON_PRESS);
            battle.set_battle_state(BattleManager.STATE_MOVING_TO_DISCARDPILE);
        }
    }

    private void skip()
    {
        if (battle.get_battle_state() == BattleManager.STATE_CHOOSING_CARDS)
        {
            openInfoPanel(skipTurnPanel);
        }
    }

    private void options()
    {
        openInfoPanel(optionsPanel);
    }

    private void openInfoPanel(GameObject panel)
    {
        playSound.playOnce(GameSounds.BUTTON_PRESS);
        closeInfoPanel();
        info = Instantiate(panel, canvas.transform);
    }

    public void closeInfoPanel()
    {
        if (info != null)
        {
            Destroy(info);
            info = null;
        }
    }
}
