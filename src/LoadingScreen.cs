using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

using Debug = UnityEngine.Debug;

public class LoadingScreen : MonoBehaviour {
	public static string loadingTip = string.Empty;

	private bool init = false;
	// text variable in the loading screen scene
	private Text loadingText;
	private string levelToLoadName = "LoadScreenScene";
	private AsyncOperation preload;
	private PlaySound playSound;


	void Start()
	{
		playSound = GetComponent<PlaySound>();
	}

	/// <summary>
	/// Must run before setLevelToLoad, which uses preload. The loading scene is held back from
	/// activating until a target level is chosen, and the tip is picked now so LoadingTips can show
	/// it.
	/// </summary>
	public void preloadLoadingScreen()
	{
		preload = SceneManager.LoadSceneAsync("LoadScreenScene");
		preload.allowSceneActivation = false;
		randomTip();
	}

	/// <summary>
	/// fadeMusic 1 fades all audio and 2 fades effects only. Any other value leaves sound alone.
	/// Clearing init makes Update start the real load once the loading scene is active.
	/// </summary>
	public void setLevelToLoad(string levelName, int fadeMusic)
	{	if (fadeMusic == 1) {
		playSound.fadeOutEverything();
	}
		if (fadeMusic == 2) {
			playSound.fadeOutFX();
		}

		init = false;
		levelToLoadName = levelName;
		preload.allowSceneActivation = true;
	}

	void Update()
	{
		// loading BattleScene is of type "LoadScreenScene" and which level we want to load is "BattleScene"

		// Only find those variables once, and only if we really loaded into the loadscreen scene (check current scene)
		if(SceneManager.GetActiveScene().name == "LoadScreenScene" && init == false)
		{
			// the text variable to indicate the progress of loading BattleScene
			loadingText = GameObject.Find ("LoadText").GetComponent<Text>();
			init = true;
			StartCoroutine(  loadScene (levelToLoadName)  );
		}
	}

	private void randomTip() {
		// The int overload excludes the upper bound, so the result is 0 to 3 and the default case
		// is never reached.
		int tip = UnityEngine.Random.Range(0, 4);

		switch (tip) {
		case 0:
			loadingTip = "You can rotate chosen cards with the rotation icons! This is an invaluable asset in battles!";
			break;
		case 1:
			loadingTip = "You can change how you view your hand in battle by clicking the magnifying icon! Try out which mode suits you the best!";
			break;
		case 2:
			loadingTip = "Tap and hold cards in battle or deck manager to take a closer look at them and see keyword descriptions!";
			break;
		case 3:
			loadingTip = "Every 5th pack you buy from the store has a quaranteed chance for an epic rarity card!";
			break;
		default:
			break;
		}
	}

	private IEnumerator loadScene(String levelName) {
		Debug.Log("Loading scene with index: " + levelName);

		// Start loading
		AsyncOperation loading = SceneManager.LoadSceneAsync (levelName);
		loading.allowSceneActivation = false;
		float timer = 0.0f;

		// As long as it's not done, update the variable
		while (!loading.isDone) {
			timer += Time.deltaTime;
			// Unity stops reporting progress at 0.9 while activation is held back, so the text
			// only counts up to 90.
			if (loading.progress < 0.9f) {
				loadingText.text = (loading.progress * 100.0f).ToString ("F0") + "/100";
			} else if (loading.progress >= 0.9f && timer >= 2f) {
				loading.allowSceneActivation = true;
			}
			yield return null;
		}

		loading.allowSceneActivation = true;
		// Holds the loading scene back again so a later preload does not activate it at once.
		preload.allowSceneActivation = false;

	}
}
