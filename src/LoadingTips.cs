/*
 * Shows the tip that LoadingScreen chose during preloading in "TipText".
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingTips : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameObject.Find ("TipText").GetComponent<Text>().text = LoadingScreen.loadingTip;
	}

	void Update () {

	}
}
