/*
 * Connects FXToggle and BGToggle to PlaySound muting and sets them from the MusicOn and FXOn
 * preferences, which default to 1 (on). A toggle that is on means unmuted, so each handler passes
 * the inverted value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour {

	Toggle FXtoggle, BGtoggle;

	PlaySound playSound;

	// Use this for initialization
	void Start ()
    {
		playSound = GameObject.Find ("GameManager").GetComponent<PlaySound> ();

        //Efektin toggle painike
		FXtoggle = GameObject.Find ("FXToggle").GetComponent<Toggle>();
		FXtoggle.onValueChanged.AddListener (toggleFX);

        //Taustaäänen toggle
        BGtoggle = GameObject.Find ("BGToggle").GetComponent<Toggle>();
        BGtoggle.onValueChanged.AddListener(toggleBG);

        Debug.Log ("Music enabled: " + PlayerPrefs.GetInt ("MusicOn", 1));

        // The listeners are attached before isOn is set, and isOn fires onValueChanged only when
        // the value changes. So switching a toggle off here mutes through its handler, while the
        // on branch unmutes explicitly.
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1)
        {
            playSound.BGMuteEnable(false);
            BGtoggle.isOn = true;
		}

        else
        {
			BGtoggle.isOn = false;
		}

		Debug.Log ("FX enabled: " + PlayerPrefs.GetInt ("FXOn", 1));
		if (PlayerPrefs.GetInt ("FXOn", 1) == 1)
        {
			playSound.FXMuteEnable (false);
			FXtoggle.isOn = true;
		}
        else
        {
			FXtoggle.isOn = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void toggleFX(bool toggle)
    {
		playSound.FXMuteEnable(!toggle);
    }

    void toggleBG(bool toggle)
    {
		playSound.BGMuteEnable(!toggle);
    }
}
