/*
 * Drives the in-battle options panel: close buttons, exit and retry with a yes/no confirmation
 * step, and music and effects toggles. Start finds every control by scene name, wires its
 * listeners and sets the toggles from PlayerPrefs. The Yes and No buttons are shared by both
 * actions: changeButtons swaps them in and clears their listeners before startBattleExit or
 * startBattleRetry attaches its own, and cancel restores the first layout. The backdrop opacity is
 * set to 0.7 when the panel opens and to 0 when ClosePanel runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


// This class is used with (the main panel in) the Options
// It handles the button events
public class OptionsBattle : MonoBehaviour
{
    private GameObject exitButton;
    private GameObject retryButton;
    private GameObject yesButton;
    private GameObject noButton;

    private Button closeButtonBG;
    private Button closeButton;

    private Toggle FXtoggle;
    private Toggle BGtoggle;

    /// <summary>
    /// Lives on the GameManager object, not on this panel.
    /// </summary>
    private PlaySound playSound;

    private Text confirmationText;

    private BattleManager battleManager;

    // Use this for initialization
    void Start()
    {

        // Get battle manager
        battleManager = GameObject.Find("BattleManager").GetComponent<BattleManager>();

        // Fetch buttons and set up events that they call
        closeButton = GameObject.Find("PanelCloseButton").GetComponent<Button>();
        // The close button and the background image both lead to ClosePanel.
        closeButton.onClick.AddListener(ClosePanel);

        closeButtonBG = GameObject.Find("PanelBG").GetComponent<Button>();
        closeButtonBG.onClick.AddListener(ClosePanel);

        exitButton = GameObject.Find("ExitButton");
        retryButton = GameObject.Find("RetryButton");

        // Yes and No are looked up while still active; after being deactivated below,
        // GameObject.Find would no longer return them.
        yesButton = GameObject.Find("YesButton");
        noButton = GameObject.Find("NoButton");

        confirmationText = GameObject.Find("ConfirmationText").GetComponent<Text>();
        confirmationText.text = string.Empty;

        // Add event to calls, have to be put here since "this" is in reference
        exitButton.GetComponent<Button>().onClick.AddListener(startBattleExit);
        retryButton.GetComponent<Button>().onClick.AddListener(startBattleRetry);

        // Hide the confirmation buttons as not needed at this time
        yesButton.SetActive(false);
        noButton.SetActive(false);

        // Get the playSound manager component in _Script
        playSound = GameObject.Find("GameManager").GetComponent<PlaySound>();

        FXtoggle = GameObject.Find("FXToggle").GetComponent<Toggle>();
        FXtoggle.onValueChanged.AddListener(toggleFX);

        BGtoggle = GameObject.Find("BGToggle").GetComponent<Toggle>();
        BGtoggle.onValueChanged.AddListener(toggleBG);

        Debug.Log("Music enabled: " + PlayerPrefs.GetInt("MusicOn", 1));
        // A missing key defaults to 1, meaning on. The toggle listeners are already registered, so
        // setting isOn here can call toggleBG or toggleFX when the value changes.
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1)
        {
            playSound.BGMuteEnable(false);
            BGtoggle.isOn = true;
        }
        else
        {
            BGtoggle.isOn = false;
        }

        Debug.Log("FX enabled: " + PlayerPrefs.GetInt("FXOn", 1));
        if (PlayerPrefs.GetInt("FXOn", 1) == 1)
        {
            playSound.FXMuteEnable(false);
            FXtoggle.isOn = true;
        }
        else
        {
            FXtoggle.isOn = false;
        }


        // Show background
        Object.FindObjectOfType<FadeInRectangle>().set_opacity(0.7f);

    }

    /// <summary>
    /// A ticked toggle means sound on, so the mute flag is the inverse.
    /// </summary>
    private void toggleFX(bool toggle)
    {
        playSound.FXMuteEnable(!toggle);
    }

    private void toggleBG(bool toggle)
    {
        playSound.BGMuteEnable(!toggle);
    }


    private void changeButtons()
    {
        exitButton.SetActive(false);
        retryButton.SetActive(false);

        yesButton.SetActive(true);
        noButton.SetActive(true);

        // Clearing here keeps a previous exit choice from leaving confirmExit attached when the
        // player picks retry, or the reverse.
        yesButton.GetComponent<Button>().onClick.RemoveAllListeners();
        noButton.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    private void startBattleExit()
    {

        changeButtons();

        yesButton.GetComponent<Button>().onClick.AddListener(confirmExit);
        noButton.GetComponent<Button>().onClick.AddListener(cancel);

        confirmationText.text = "Quit from battle?";

    }

    private void startBattleRetry()
    {

        changeButtons();

        yesButton.GetComponent<Button>().onClick.AddListener(confirmRetry);
        noButton.GetComponent<Button>().onClick.AddListener(cancel);

        confirmationText.text = "Retry battle?";

    }


    /// <summary>
    /// Ends the level first, then closes the panel through GoAndSkipButton on the Main Camera.
    /// </summary>
    private void confirmExit()
    {

        // Quit battle
        GameObject.Find("BattleManager").GetComponent<BattleManager>().EndLevel();
        GameObject.Find("Main Camera").GetComponent<GoAndSkipButton>().closeInfoPanel();

    }

    private void confirmRetry()
    {

        // Restart battle
        battleManager.RestartLevel();
    }

    /// <summary>
    /// Restores the first layout; the Yes and No listeners stay until the next changeButtons clears
    /// them.
    /// </summary>
    private void cancel()
    {

        exitButton.SetActive(true);
        retryButton.SetActive(true);

        yesButton.SetActive(false);
        noButton.SetActive(false);

        confirmationText.text = string.Empty;

    }

    // Called if you touch the panel close button, ALTERNATIVELY the background image
    void ClosePanel()
    {

        // Hides the backdrop before asking GoAndSkipButton to close the panel.
        Object.FindObjectOfType<FadeInRectangle>().set_opacity(0f);
        GameObject.Find("Main Camera").GetComponent<GoAndSkipButton>().closeInfoPanel();

    }

}
