/*
 * Shows the tutorial overlay when TutorialButton is clicked, and ignores further clicks until
 * pauseScroll or disableScroll sets can_click again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    private Button tutorialButton;
    private Animator tutorialAnim;
    private GameObject tutorial;
    private bool can_click;

    void Start()
    {
        tutorialButton = GameObject.Find("TutorialButton").GetComponent<Button>();
        tutorial = GameObject.Find("Tutorial");
        tutorialAnim = tutorial.GetComponent<Animator>();
        tutorialButton.onClick.AddListener(showTutorial);
        tutorial.SetActive(false);
        can_click = true;
    }

    private void showTutorial()
    {
        if(can_click == true) {
            // A disabled animator means the scroll was paused, so this click hides the page;
            // otherwise it launches the scroll. Either way, the overlay is then shown and its
            // animator enabled.
            if(tutorialAnim.enabled == false) {
                TutorialPageScroller scroller = GameObject.Find("tutorialpage").GetComponent<TutorialPageScroller>();
                scroller.hide_scroll();
            }
            else {
                TutorialPageScroller scroller = GameObject.Find("tutorialpage").GetComponent<TutorialPageScroller>();
                scroller.launch_scroll();
            }
            tutorial.SetActive(true);
            tutorialAnim.enabled = true;
        }
        // Cleared even when the click was ignored, so only pauseScroll or disableScroll can re-arm
        // the button.
        can_click = false;
    }
    void pauseScroll()
    {
        tutorialAnim.enabled = false;
        can_click = true;
    }
    void disableScroll()
    {
        tutorial.SetActive(false);
        can_click = true;
    }
    void Update()
    {

    }
}
