/*
 * On each enable, mutes or unmutes the text writer's sound from the FXOn preference: 1 unmutes, 0
 * mutes, other values leave it as it is.
 */
using UnityEngine;

using Fungus;


public class CustomWriterAudio : WriterAudio
{

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("FXOn") == 1)
        {
            targetAudioSource.mute = false;
            Debug.Log("Text FX enabled");
        }
        else
            if (PlayerPrefs.GetInt("FXOn") == 0)
        {
            targetAudioSource.mute = true;
            Debug.Log("Text FX disabled");
        }
        
    }
}
