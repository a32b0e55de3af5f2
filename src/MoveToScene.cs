using UnityEngine;
using UnityEngine.UI;

public class MoveToScene : MonoBehaviour {

    // Name of scene to load
    // set using Inspector

    public string sceneToLoad = string.Empty;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnGUI()
    {
        if (Input.anyKey)
        {
        }
    }

    void TaskOnClick()
    {
    }

    /// <summary>
    /// Easy and hard mode load the same scene set in the Inspector; the choice itself is not passed
    /// on.
    /// </summary>
    public void loadEasyMode()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);
    }

    public void loadHardMode()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoad);
    }
}
