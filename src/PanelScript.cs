// For scene info
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

// This class is used with the main panel of the RuleReference
// It handles the button events

public class PanelScript : MonoBehaviour {

    private Button closeButton;
    private Button closeButtonBG;

	// Use this for initialization
	void Start () {

        closeButton = GameObject.Find("PanelCloseButton").GetComponent<Button>();
        closeButton.onClick.AddListener(ClosePanel);

        closeButtonBG = GameObject.Find("PanelBG").GetComponent<Button>();
        closeButtonBG.onClick.AddListener(ClosePanel);

    }

    // Called if you touch the panel close button, ALTERNATIVELY the background image
    void ClosePanel()
    {

        Debug.Log("PanelScript: Clicked close button");

        // Get current scene name we are in
        Scene currentScene = SceneManager.GetActiveScene();
        // Redirect call based on scene name
        if (currentScene.name == "ShopScene")
        {
            GameObject.Find("_Scripts").GetComponent<ShopManager>().closeInfoPanel();
        } else if (SceneManager.GetActiveScene().name == "MainScene")
        {
            GameObject.Find("_Scripts").GetComponent<MainSceneManager>().closeInfoPanel();
        }



    }

}
