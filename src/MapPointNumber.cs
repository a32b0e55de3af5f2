/*
 * Makes a map point button start its level. A click plays a sound, resets the battle time
 * coefficient and raises checkConnection, and Update then polls ConnectivityChecker's manual check
 * across frames. If the finished check finds a connection, the point's NUMBER and its stage, read
 * from the parent's tag, go into PlayerInfo and a Fungus block or scene starts; without a
 * connection it only logs. setNext and setLocked switch which child image is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Fungus;


public class MapPointNumber : MonoBehaviour
{
	/// <summary>
	/// 1-based position on the map; MapCharacterMover also uses it to order the points.
	/// </summary>
	public int NUMBER;
    /// <summary>
    /// Overwritten from the parent's tag when a level starts; keeps its set value if the tag
    /// matches none of the cases.
    /// </summary>
    public int STAGENUMBER;
    private FungusControlScript fungusControl;
    private PlaySound playSound;
    private Image locked, next, beat;
    private ConnectivityChecker connectionChecker;
    /// <summary>
    /// 1 while waiting on a manual connection check started by a click.
    /// </summary>
    private int checkConnection;

    void Start ()

    {
		gameObject.GetComponent<Button> ().onClick.AddListener (clicked);

        playSound = GameObject.Find("GameManager").GetComponent<PlaySound>();
        connectionChecker = GameObject.Find("ConnectionChecker").GetComponent<ConnectivityChecker>();

    }
	
	void Update()
    {
        // manualCheckStatus is read as 0 idle, 1 running and 2 finished. After 2 it is reset to 0
        // so the next click starts a fresh check.
        if (checkConnection == 1)
        {
            if (connectionChecker.manualCheckStatus == 0)
            {
                connectionChecker.checkConnectionManually();
            }
            else if (connectionChecker.manualCheckStatus == 1)
            {
                Debug.Log("MainSceneManager: Manual check of internet connection underway");
            }
            else if (connectionChecker.manualCheckStatus == 2)
            {
                checkConnection = 0;
                connectionChecker.manualCheckStatus = 0;
                if (ConnectivityChecker.getConnectionStatus() == 1)
                {
                    Debug.Log("MainSceneManager: Internet connection is OK, continuing normally");
                    fungusControl = FindObjectOfType<FungusControlScript>();

                    GameObject.Find("GameManager").GetComponent<PlayerInfo>().setCurrentLevel(NUMBER, "MapPointNumber(+" + NUMBER + ")");

                    //Tasohaarukan oikea indeksi. Stringien "Stage XX" pitäisi sopia kartalla tasoon tagin "Stage XX" mukaan
                    switch (gameObject.transform.parent.tag)
                    {
                        case "Stage 0":
                            STAGENUMBER = (int)LevelDescriptor.Stages.TUTORIAL;
                            break;

                        case "Stage 1":
                            STAGENUMBER = (int)LevelDescriptor.Stages.STAGEONE;
                            break;

                        case "Stage 2":
                            STAGENUMBER = (int)LevelDescriptor.Stages.STAGETWO;
                            break;
                    }
                    GameObject.Find("GameManager").GetComponent<PlayerInfo>().setCurrentStage(STAGENUMBER, "MapPointNumber(+" + NUMBER + ")");
                    if (STAGENUMBER == (int)LevelDescriptor.Stages.TUTORIAL)
                    {
                        // Every tutorial level has its own block, named Tutorial followed by
                        // NUMBER.
                        fungusControl.ExecuteBlock("Tutorial" + NUMBER);
                    }
                    else if (STAGENUMBER == (int)LevelDescriptor.Stages.STAGEONE)
                    {
                        // Levels 1, 5, 10, 15 and 20 run a block named Chptr, the stage value,
                        // Level and NUMBER; other levels call startScene.
                        if (NUMBER == 1 || NUMBER == 5 || NUMBER == 10 || NUMBER == 15 || NUMBER == 20)
                        {
                            fungusControl.ExecuteBlock("Chptr" + (STAGENUMBER) + "Level" + NUMBER);
                        }
                        else
                        {
                            fungusControl.startScene();
                        }
                    }
                    else if (STAGENUMBER == (int)LevelDescriptor.Stages.STAGETWO)
                    {
                        if (NUMBER == 1 || NUMBER == 5 || NUMBER == 10 || NUMBER == 15 || NUMBER == 20)
                        {

                            fungusControl.ExecuteBlock("Chptr" + (STAGENUMBER) + "Level" + NUMBER);
                        }
                        else
                        {
                            fungusControl.startScene();
                        }
                    }
                }
                else
                {
                    Debug.Log("MainSceneManager: No internet connection!");
                }
            }
        }
    }

    void clicked()
	{
		playSound.playOnce (3);
        Debug.Log("MapPointNumber: Resetting battle scene timer coeffiecient to make sure it's not 0 before a battle!");
        CustomTime.set_coefficient(1, "MapPointNumber");
        checkConnection = 1;
    }

    /// <summary>
    /// Shows only the second child image. If the point has any children, it needs at least three
    /// with Image components.
    /// </summary>
    public void setNext()
    {
        if (transform.childCount != 0)
        {
            transform.GetChild(0).GetComponent<Image>().enabled = false;
            transform.GetChild(1).GetComponent<Image>().enabled = true;
            transform.GetChild(2).GetComponent<Image>().enabled = false;
        }

    }

    /// <summary>
    /// Shows only the first child image; both this and setNext hide the third.
    /// </summary>
    public void setLocked()
    {
        if (transform.childCount != 0)
        {
            transform.GetChild(0).GetComponent<Image>().enabled = true;
            transform.GetChild(1).GetComponent<Image>().enabled = false;
            transform.GetChild(2).GetComponent<Image>().enabled = false;
        }
    }
}
