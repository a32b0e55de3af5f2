/*
 * Keeps the game's save values in step between PlayerPrefs and the Google Play Games saved-game
 * slot, and runs sign-in. Start activates the platform and, in the SplashScreen scene, hands the
 * sign-in result to StartGame. LoadData and SaveData both go through OpenSave, which uses the
 * cloud slot when the user is authenticated and PlayerPrefs otherwise. The cloud path is
 * asynchronous: SaveGameOpened, SaveRead and SaveUpdate run as callbacks and read the isSaving and
 * metaData fields set before each request. Values travel as a JSON string built from
 * CloudVariables, and every cloud save also writes that string locally, so a failed cloud read or
 * parse can fall back to it.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using System.Text;
using UnityEngine.SceneManagement;


public class GooglePlayServicesManager : MonoBehaviour {
    StartGame startGame;
    const string SAVE_NAME = "SaveData";
    bool isCloudDataLoaded = false;
    bool wrongSaveType = false;
    /// <summary>
    /// Set by OpenSave and read later by SaveGameOpened, so it carries the requested mode across
    /// the asynchronous open.
    /// </summary>
    bool isSaving = false;
    /// <summary>
    /// True only when the latest OpenSave found the user authenticated; StringToGameData checks it
    /// before pushing values back to the cloud.
    /// </summary>
    bool connectedToGoogle = false;

    /// <summary>
    /// Set only by LoadDataFromCloud and cleared by every OpenSave; StringToGameData re-uploads
    /// after a parse failure only while it holds a slot.
    /// </summary>
    ISavedGameMetadata metaData;

    void Start () {
        // The configuration enables saved games, which OpenSave relies on through
        // PlayGamesPlatform's SavedGame client.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes PlayGamesPlatform the Social.Active platform, which the casts to
        // PlayGamesPlatform later in this class depend on.
        PlayGamesPlatform.Activate();

        //Default value to local save.
        if (!PlayerPrefs.HasKey(SAVE_NAME))
        {
            // An empty string is what LoadLocal treats as no local save yet.
            PlayerPrefs.SetString(SAVE_NAME, string.Empty);
        }

        if (!PlayerPrefs.HasKey("IsFirstTime")) {
            // Seeded with 1 only when the key is missing, so later runs keep whatever value was
            // stored since.
            PlayerPrefs.SetInt("IsFirstTime", 1);
        }

        //This is the main thing, whenever the game loads the first scene, the game's sign in procedure is initialized.
        if (SceneManager.GetActiveScene().name == "SplashScreen") {
            // Needs an object named _Scripts with a StartGame component; Initialize must run
            // before signIn because every login callback writes to StartGame's UI fields.
            startGame = GameObject.Find("_Scripts").GetComponent<StartGame>();
            startGame.Initialize();
            signIn();
        }
    }

    public void signIn() {
        // When the user is already authenticated nothing happens, and no StartGame callback runs.
        if (!Social.localUser.authenticated) {
            Social.localUser.Authenticate((bool success) => {
                if (success) {
                    startGame.setLoginSuccessful();
                    LoadData();
                }
                else if (Application.platform == RuntimePlatform.Android) {
                    // On Android a failed sign-in loads nothing; StartGame shows a retry button
                    // that calls signIn again.
                    startGame.setLoginFailedAndroid();
                }
                else {
                    // Other platforms continue offline, and LoadData then reads PlayerPrefs
                    // because the user is not authenticated.
                    startGame.setLoginFailed();
                    LoadData();
                }
            });
        }
    }

	public void LoadData() {
        OpenSave(false);
    }

    public void SaveData() {
        OpenSave(true);
    }

    void OpenSave(bool saving)
    {
        Debug.Log("GooglePlayServicesManagerNew: Open save");

        metaData = null;

        //Check if we are connected to Google services...
        if (Social.localUser.authenticated)
        {
            connectedToGoogle = true;
            // The open reads from cache or network and keeps the most recently saved version on a
            // conflict, then reports to SaveGameOpened.
            isSaving = saving;

            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(SAVE_NAME, DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseMostRecentlySaved, SaveGameOpened);
        }
        //...And if not, call local save/load functions.
        else
        {
            connectedToGoogle = false;

			if(saving) {
                Debug.Log("GooglePlayServicesManagerNew: Not connected to Google Play Services, saving to local data");
                SaveLocal();
            }
            else {
                Debug.Log("GooglePlayServicesManagerNew: Not connected to Google Play Services, loading from local data");
                LoadLocal();
            }
        }
    }

    void SaveGameOpened(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        // handle reading or writing of saved game.
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("GooglePlayServicesManagerNew: SaveGameOpened: Save data fetch successful");

            if (isSaving) {
                SaveDataToCloud(meta);
            }
            else {
                LoadDataFromCloud(meta);
            }
        }
        else
        {
            // Any non-success status performs the same requested operation on PlayerPrefs, so the
            // save or load still happens locally.
            Debug.Log("GooglePlayServicesManagerNew: SaveGameOpened: Save data fetch failed, switching to local data");

            if (isSaving) {
                Debug.Log("GooglePlayServicesManagerNew: Saving to local data");
                SaveLocal();
            }
            else {
                Debug.Log("GooglePlayServicesManagerNew: SaveGameOpened: Reading data from local data");
                LoadLocal();
            }
        }
    }

    /// <summary>
    /// Writes the current values to PlayerPrefs and to the opened cloud slot; SaveUpdate receives
    /// the commit result.
    /// </summary>
    void SaveDataToCloud(ISavedGameMetadata meta) {
        Debug.Log("GooglePlayServicesManagerNew: SaveGameOpened: Saving data to cloud");

        //Save data to local save
        SaveLocal();

        //Get the data we want to cloud save
        byte[] localData = Encoding.ASCII.GetBytes(GameDataToString());
        // The payload is the ASCII-encoded JSON string, and the slot description records the local
        // time of the save.
        SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("Saved at " + DateTime.Now.ToString()).Build();

        //Send the data to the cloud
        ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(meta, update, localData, SaveUpdate);
    }

    void LoadDataFromCloud(ISavedGameMetadata meta) {
        // Kept so that a parse failure in StringToGameData can commit the current values back to
        // this same slot.
        metaData = meta;

        Debug.Log("GooglePlayServicesManagerNew: SaveGameOpened: Reading data from cloud");
        ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(meta, SaveRead);
    }

    void SaveLocal() {
        // Overwrites the local save with the JSON of the current CloudVariables values.
        PlayerPrefs.SetString(SAVE_NAME, GameDataToString());
    }

    void LoadLocal() {
        // An empty entry, as seeded by Start, means nothing was saved locally, so the current
        // values are written first and then read back.
        if (PlayerPrefs.GetString(SAVE_NAME) == string.Empty) {
            Debug.Log("GooglePlayServicesManagerNew: Data for SaveData doesn't exist in PlayerPrefs yet, creating it now");
            SaveLocal();
        }

        // Parsing goes through StringToGameData, so malformed local data leaves the current values
        // in place.
        StringToGameData(PlayerPrefs.GetString(SAVE_NAME));
        CloudVariables.data_initialized();

        Debug.Log("GooglePlayServicesManagerNew: Loaded local data: SaveData - " + PlayerPrefs.GetString(SAVE_NAME));
    }

    //Called when save data is read from cloud
    void SaveRead(SavedGameRequestStatus status, byte[] loadedData)
    {
        if (status == SavedGameRequestStatus.Success) {
            Debug.Log("GooglePlayServicesManagerNew: Success in reading data from cloud save");

            // Decoded as ASCII, the same encoding SaveDataToCloud uses to build the payload.
            string data = Encoding.ASCII.GetString(loadedData);
            StringToGameData(data);

            Debug.Log(data);
        }
        else {
            // A failed read only logs, and CloudVariables keeps the values it already had.
            Debug.Log("GooglePlayServicesManagerNew: Failed in reading data from cloud save");
        }
    }

    //Called when save data is writed to cloud
    void SaveUpdate(SavedGameRequestStatus status, ISavedGameMetadata meta)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("GooglePlayServicesManagerNew: Update SUCCESS result: " + status);
            // data_initialized is called only after a successful commit; a failed one only logs,
            // and the local copy written by SaveDataToCloud remains.
            CloudVariables.data_initialized();
        }
        else
        {
            Debug.Log("GooglePlayServicesManagerNew: Update FAILED result: " + status);
        }
    }

    //These functions handle the data conversion between local save and cloud save. When converting back into cloudvariable class,
    //if error occurs (i.e. data is in some other data format), then we still have data ready on the local save, which we can resend to the cloud.
    string GameDataToString() {
        // SAVE_NAME is passed both here and to JSONStringToArray in StringToGameData, so writer
        // and reader use the same name.
        CloudVariables.data_initialized();
		return JSONUtil.CollectionToJsonString(CloudVariables.get_importantvalues_array("GooglePlayServicesManager: GameDataToString()"), SAVE_NAME);
    }

    void StringToGameData(string data) {
        Debug.Log("GooglePlayServicesManager: Inserting local data into CloudVariables");

        // A parse failure keeps the current values. When the cloud slot is open, it overwrites it
        // with them.
        if (data != string.Empty) {
            try {
				// Each element goes through int.Parse; any exception from parsing or from
				// set_importantvalues_array is caught below.
				int[] intArr = JSONUtil.JSONStringToArray<int>(data, SAVE_NAME, int.Parse);
                CloudVariables.set_importantvalues_array(intArr, "GooglePlayServices: This overload is used when there's no internet connection");

                CloudVariables.data_initialized();
            }
            catch (Exception) {
                Debug.Log("GooglePlayServicesManagerNew: Data from cloud was not in correct format, sending current save to cloud");

                // Without a cloud slot from the current load, nothing is sent and the current
                // values simply stay.
                if (connectedToGoogle && metaData != null) {
                    SaveDataToCloud(metaData);
                }
            }
        }
        else {
            Debug.Log("GooglePlayServicesManager: ERROR, data is empty (most likely first time playing)!");
            // Empty data, such as a new cloud slot, loads the local save instead and then starts a
            // cloud save so the slot gets filled.
            LoadLocal();
            SaveData();
            CloudVariables.data_initialized();
        }
    }

    /// <summary>
    /// Reports only when authenticated; otherwise the score is only logged and not stored anywhere.
    /// </summary>
    public void AddScoreToLeaderBoard(string leaderboardId, long score) {
        if (Social.localUser.authenticated) {
            Social.ReportScore(score, leaderboardId, (bool success) => {
                if (success) {
                    Debug.Log("GooglePlayServicesManager: SUCCEEDED IN SENDING HIGHSCORE DATA!");
                }
                else {
                    Debug.Log("GooglePlayServicesManager: FAILED IN SENDING HIGHSCORE DATA!");
                }
            });
        } else {
            Debug.Log("GooglePlayServicesManager: Not authenticated, saving score to local save");
        }
    }
}
