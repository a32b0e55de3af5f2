/*
 * Runs the title screen. It applies sound settings, shows sign-in progress in two text fields, and
 * enables the tap-anywhere button once sign-in has finished and CloudVariables reports its data
 * initialized. GooglePlayServicesManager calls Initialize to find the UI, then reports the sign-in
 * result through setLoginSuccessful, setLoginFailed or setLoginFailedAndroid, and Update polls the
 * resulting flags every frame. On platforms other than Android, Update also reads keyboard
 * shortcuts that jump straight into a battle.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class StartGame : MonoBehaviour {
    LoadingScreen loadingScreen;
    PlaySound playSound;
    GooglePlayServicesManager playServices;

    private Button start;
    private Button FB;
    private Button twitter;
    private Text infoText;
    private Text infoTextSub;

    /// <summary>
    /// Set to 1 by setLoginSuccessful or setLoginFailed; the Android failure path leaves it 0, so
    /// the start listener is not added.
    /// </summary>
    private int loggedIn = 0;

    /// <summary>
    /// Stage picked with keys A-D; it defaults to 0, persists across frames and is applied when a
    /// number key picks a level.
    /// </summary>
    int TEST_STAGE;

    void Start() {
        loadingScreen = GameObject.Find("GameManager").GetComponent<LoadingScreen>();
        playSound = GameObject.Find("GameManager").GetComponent<PlaySound>();
        playServices = GameObject.Find("GameManager").GetComponent<GooglePlayServicesManager>();

        // Missing preference keys default to 1, so music and effects start unmuted.
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1) {
            playSound.BGMuteEnable(false);
        }
        else {
            playSound.BGMuteEnable(true);
        }

        if (PlayerPrefs.GetInt("FXOn", 1) == 1) {
            playSound.FXMuteEnable(false);
        }
        else {
            playSound.FXMuteEnable(true);
        }

        playSound.playBackgroundMusic(MusicClips.BG_TITLE_SCREEN);
        //Asynchronous load of LoadingScreen
        loadingScreen.preloadLoadingScreen();
    }

	void Update () {
        //This is mainly meant to a skip functionality for testing purposes, not available on Android
        if (Application.platform != RuntimePlatform.Android) {
            if (Input.GetKeyDown(KeyCode.E)) {
                //TEST SKIPS FROM STAGE SELECT CLOSE
                PlayerInfo info = GameObject.Find("GameManager").GetComponent<PlayerInfo>();
                // E enters level 1, stage 49 with UNDERWORLD_WINS reset to 0, then loads
                // BattleScene.
                info.setCurrentLevel(1, "StartGame DEBUGBUTTON");
                info.setCurrentStage(49, "StartGame DEBUGBUTTON");
                CloudVariables.set_value(CloudVariables.UNDERWORLD_WINS, 0);
                GameObject.Find("GameManager").GetComponent<LoadingScreen>().setLevelToLoad("BattleScene", 1);
                Debug.Log("--->ENTERING ENDLESS STAGE FROM STARTSCENE");
            }

            //TEST SKIPS FROM BATTLESCENE
            if (Input.GetKeyDown(KeyCode.A)) {
                TEST_STAGE = 0;
            }
            if (Input.GetKeyDown(KeyCode.B)) {
                TEST_STAGE = 1;
            }
            if (Input.GetKeyDown(KeyCode.C)) {
                TEST_STAGE = 2;
            }
            if (Input.GetKeyDown(KeyCode.D)) {
                TEST_STAGE = 3;
            }
            // Keys 1-9 select levels 1-9 and 0 selects level 10; if several are pressed in one
            // frame, the last check wins, so 3 and 0 together give 10.
            int loadLevel = 0;
            if (Input.GetKeyDown(KeyCode.Alpha1)) {
                loadLevel = 1;
            }
            if (Input.GetKeyDown(KeyCode.Alpha2)) {
                loadLevel = 2;
            }
            if (Input.GetKeyDown(KeyCode.Alpha3)) {
                loadLevel = 3;
            }
            if (Input.GetKeyDown(KeyCode.Alpha4)) {
                loadLevel = 4;
            }
            if (Input.GetKeyDown(KeyCode.Alpha5)) {
                loadLevel = 5;
            }
            if (Input.GetKeyDown(KeyCode.Alpha6)) {
                loadLevel = 6;
            }
            if (Input.GetKeyDown(KeyCode.Alpha7)) {
                loadLevel = 7;
            }
            if (Input.GetKeyDown(KeyCode.Alpha8)) {
                loadLevel = 8;
            }
            if (Input.GetKeyDown(KeyCode.Alpha9)) {
                loadLevel = 9;
            }
            if (Input.GetKeyDown(KeyCode.Alpha0)) {
                loadLevel = 10;
            }
            if (loadLevel > 0) {
                PlayerInfo info = GameObject.Find("GameManager").GetComponent<PlayerInfo>();
                info.setCurrentLevel(loadLevel, "StartGame DEBUGBUTTON");
                info.setCurrentStage(TEST_STAGE, "StartGame DEBUGBUTTON");
                GameObject.Find("GameManager").GetComponent<LoadingScreen>().setLevelToLoad("BattleScene", 1);
            }
        }

        //This is the part that signals that the game has loaded all iniitial variables and is ready to start
        if (loggedIn == 1 && CloudVariables.IS_DATA_INITIALIZED == 1 && start.interactable == false) {
            // The && stops at loggedIn, so start is not read before a login result arrives. The
            // interactable check makes this run once, adding startGame as a listener only one
            // time. retryLogin leaves the button non-interactable, so a later successful retry
            // still passes the check.
            start.interactable = true;
            infoText.text = "LOADING DONE!";
            infoTextSub.text = "- TAP ANYWHERE TO START PLAYING -";
            start.onClick.AddListener(startGame);
        }
	}

    public void Initialize() {
        // Object names must match the scene; GooglePlayServicesManager calls this before signIn,
        // since every login callback writes to these fields.
        start = GameObject.Find("ClickAnywhere").GetComponent<Button>();
        FB = GameObject.Find("FB").GetComponent<Button>();
        twitter = GameObject.Find("Twitter").GetComponent<Button>();
        infoText = GameObject.Find("InfoTextMain").GetComponent<Text>();
        infoTextSub = GameObject.Find("InfoTextSub").GetComponent<Text>();
        FB.onClick.AddListener(facebookButton);
        twitter.onClick.AddListener(twitterButton);
    }

    //This is the point where the connection to Google or other cloud save/load service was successful
    public void setLoginSuccessful() {
        Debug.Log("Login successful");
        infoText.text = "LOGIN SUCCESSFUL, LOADING SAVE!";
        infoTextSub.text = "- PLEASE WAIT -";

        loggedIn = 1;
    }

    //This is the same as above, except the connection wasn't successful, this is where the game will still load initial variables from the local save
    public void setLoginFailed() {
        Debug.Log("Login failed");
        infoText.text = "LOGIN FAILED!";
        infoTextSub.text = "- TAP ANYWHERE TO CONTINUE IN OFFLINE MODE -";

        loggedIn = 1;
    }

    //This is similar to above, except that this functionality isn't currently available in Android
    public void setLoginFailedAndroid() {
        Debug.Log("Login failed");
        infoText.text = "LOGIN FAILED!";
        infoTextSub.text = "- TAP ANYWHERE TO RETRY -";

        // Arms the button for a retry only; loggedIn stays 0, so Update does not add startGame.
        start.interactable = true;
        start.onClick.AddListener(retryLogin);
    }

    void retryLogin() {
        // Disabled so it cannot be tapped again while signIn runs; a later failure adds it again.
        start.interactable = false;
        // Removing all listeners drops retryLogin, so a later failure does not leave two copies
        // attached.
        start.onClick.RemoveAllListeners();
        playServices.signIn();
    }

    void startGame() {
        Debug.Log("Start");
        playSound.playOnce(GameSounds.BUTTON_PRESS);
        // Authentication only changes the log output; the scene load below happens either way.
        if (Social.localUser.authenticated) {
        }
        else {
            Debug.Log("StartGame: WARNING - NOT AUTHENTICATED (Ignore if playing in offline mode)");
        }
        loadingScreen.setLevelToLoad("MainScene", 2);
    }

    /// <summary>
    /// Both social buttons play the click sound and then open a page through Application.OpenURL.
    /// </summary>
    void facebookButton() {
        playSound.playOnce(GameSounds.BUTTON_PRESS);
        Debug.Log("FB");
        Application.OpenURL("https://www.facebook.com/examplegamepage/");
    }

    void twitterButton() {
        playSound.playOnce(GameSounds.BUTTON_PRESS);
        Debug.Log("Twitter");
        Application.OpenURL("https://twitter.com/examplegamepage");
    }
}
