/*
 * Plays sound effects and background music through five AudioSources. audioPlayer, audioPlayer3
 * and audioPlayer4 take one-shot effects, audioPlayer5 plays intros and audioPlayer2 plays the
 * looping music. playBackgroundMusic starts a track, and each frame Update queues the follow-up
 * loop clip on audioPlayer2 and starts it once neither music source is playing. Mute flags persist
 * in PlayerPrefs and are reapplied at the start of both play methods. Start fills the player and
 * volume lists in matching order, and the fade and volume methods index them together.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlaySound : MonoBehaviour {
    public AudioSource audioPlayer;
    public AudioSource audioPlayer2;
    public AudioSource audioPlayer3;
    public AudioSource audioPlayer4;
    public AudioSource audioPlayer5;
    public List<AudioClip> clips = new List<AudioClip>();
    public List<AudioClip> bgmusic = new List<AudioClip>();
    /// <summary>
    /// Holds the bgmusic index last started or queued. It starts at -1, so the first
    /// playBackgroundMusic call always passes the repeat check.
    /// </summary>
    private int musicIndex = -1;
    private int soundIndex = -1;
    /// <summary>
    /// Volumes captured in Start, in the same order as audioPlayers, so resetVolume can undo DOFade
    /// tweens.
    /// </summary>
    private List<float> originalVolumes = new List<float>();
    private List<AudioSource> audioPlayers = new List<AudioSource>();
    private bool BGmute;
    private bool FXmute;

    /// <summary>
    /// 0 when no intro is pending. Otherwise it holds the intro index (1, 3 or 5), then the queued
    /// loop index one higher.
    /// </summary>
    private int currentLoop;


    private void Start()
    {
        audioPlayers.Add(audioPlayer);
        audioPlayers.Add(audioPlayer2);
        audioPlayers.Add(audioPlayer3);
        audioPlayers.Add(audioPlayer4);
        audioPlayers.Add(audioPlayer5);

        originalVolumes.Add(audioPlayer.volume);
        originalVolumes.Add(audioPlayer2.volume);
        originalVolumes.Add(audioPlayer3.volume);
        originalVolumes.Add(audioPlayer4.volume);
        originalVolumes.Add(audioPlayer5.volume);
    }

    void Update ()
    {
        // Number keys 1 to 9 play clips 9 to 17 on every platform except WebGL.
        if (Application.platform != RuntimePlatform.WebGLPlayer)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                playOnce(9);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                playOnce(10);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                playOnce(11);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                playOnce(12);
            }
            if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                playOnce(13);
            }
            if (Input.GetKeyDown(KeyCode.Alpha6))
            {
                playOnce(14);
            }
            if (Input.GetKeyDown(KeyCode.Alpha7))
            {
                playOnce(15);
            }
            if (Input.GetKeyDown(KeyCode.Alpha8))
            {
                playOnce(16);
            }
            if (Input.GetKeyDown(KeyCode.Alpha9))
            {
                playOnce(17);
            }
        }
        if (audioPlayer2 != null)
        {
            // While an intro plays on audioPlayer5, the loop clip is queued on audioPlayer2 and
            // currentLoop moves to an even value so it is queued once.
            if (audioPlayer5.isPlaying)
            {
                if (currentLoop == 1)
                {
                    currentLoop++;
                    audioPlayer2.clip = bgmusic[currentLoop];
                    musicIndex = currentLoop;
                }
                else if (currentLoop == 3)
                {
                    currentLoop++;
                    audioPlayer2.clip = bgmusic[currentLoop];
                    musicIndex = currentLoop;
                }
                else if (currentLoop == 5)
                {
                    currentLoop++;
                    audioPlayer2.clip = bgmusic[currentLoop];
                    musicIndex = currentLoop;
                }
            }
            // Starts whatever clip audioPlayer2 holds whenever neither the intro nor the loop is
            // playing, so the loop is started again after it stops.
            if (!audioPlayer5.isPlaying && !audioPlayer2.isPlaying)
            {
                audioPlayer2.Play();
            }
        }
    }

    public void BGMuteEnable(bool toggle)
    {
        BGmute = toggle;
        audioPlayer2.mute = BGmute;
        audioPlayer5.mute = BGmute;
        int data;
        // PlayerPrefs stores the inverse of the mute flag: "MusicOn" is 1 when music is audible
        // and 0 when muted, and "FXOn" works the same way for effects.
        if (toggle == false)
        {
            data = 1;
        }
        else
        {
            data = 0;
        }
        PlayerPrefs.SetInt("MusicOn", data);
        PlayerPrefs.Save();
    }

    public void FXMuteEnable(bool toggle)
    {
        FXmute = toggle;
        audioPlayer.mute = FXmute;
        audioPlayer3.mute = FXmute;
        audioPlayer4.mute = FXmute;
        int data;
        if (toggle == false)
        {
            data = 1;
        }
        else
        {
            data = 0;
        }
        PlayerPrefs.SetInt("FXOn", data);
        PlayerPrefs.Save();
    }

    public void checkAudioMute()
    {
        // A missing key reads as 1, so music and effects start unmuted until a preference has been
        // saved.
        if(PlayerPrefs.GetInt("MusicOn", 1) == 1)
        {
            BGMuteEnable(false);
        }
        else
        {
            BGMuteEnable(true);
        }

        if (PlayerPrefs.GetInt("FXOn", 1) == 1)
        {
            FXMuteEnable(false);
        }
        else
        {
            FXMuteEnable(true);
        }
    }

    public void fadeOutEverything()
    {
        for (int i = 0; i < audioPlayers.Count; i++)
        {
            // Each tween runs for 0.2 seconds. Volumes stay at zero until resetVolume or
            // fadeInMusic changes them.
            audioPlayers[i].DOFade(0, 0.2f);
        }
    }

    public void fadeInMusic()
    {
        for(int i = 0; i < audioPlayers.Count; i++)
        {
            // Indices 1 and 4 are audioPlayer2 and audioPlayer5, the two music sources. They fade
            // to volume 1, not to their stored volumes.
            if(i == 1 || i == 4)
            {
                audioPlayers[i].DOFade(1, 0.2f);
            }
        }
    }

    public void fadeOutMusic()
    {
        for (int i = 0; i < audioPlayers.Count; i++)
        {
                audioPlayer2.DOFade(0, 0.2f);
                audioPlayer5.DOFade(0, 0.2f);
        }
    }

    public void fadeOutFX()
    {
        audioPlayer.DOFade(0, 0.2f);
        audioPlayer3.DOFade(0, 0.2f);
        audioPlayer4.DOFade(0, 0.2f);
    }

    public void resetVolume()
    {
        for (int i = 0; i < audioPlayers.Count; i++)
        {
            audioPlayers[i].volume = originalVolumes[i];
        }
    }

    public void playOnce(int index)
    {
        checkAudioMute();
        // An index past the list or a null clip plays nothing. resetVolume restores every source,
        // music included, so a play call after a finished fade brings all volumes back.
        if (index < clips.Count && clips[index] != null)
        {
            resetVolume();
            // The first idle source among audioPlayer, audioPlayer3 and audioPlayer4 takes the
            // clip. When all three are busy, the sound is dropped.
            if (!audioPlayer.isPlaying) {
                audioPlayer.PlayOneShot(clips[index]);
            }
            else if (!audioPlayer3.isPlaying)
            {
                audioPlayer3.PlayOneShot(clips[index]);
            }
            else if (!audioPlayer4.isPlaying)
            {
                audioPlayer4.PlayOneShot(clips[index]);
            }
            else
            {
                Debug.Log("ALL PLAYERS IN USE");
            }
        }
    }

    public void playBackgroundMusic(int index)
    {
        checkAudioMute();
        // Requesting the index stored in musicIndex does nothing, so the current track is not
        // restarted.
        if (index < bgmusic.Count && bgmusic[index] != null && index != musicIndex)
        {
            resetVolume();
            currentLoop = 0;
            audioPlayer2.Stop();
            audioPlayer5.Stop();
            // Indices 1, 3 and 5 are intros. For example, index 3 plays bgmusic[3] on audioPlayer5
            // and sets currentLoop to 3; Update then queues bgmusic[4] on audioPlayer2 and starts
            // it when the intro ends. All other indices play directly on audioPlayer2.
            if (index == 1 || index == 3 || index == 5)
            {
                currentLoop = index;
                audioPlayer5.clip = bgmusic[index];
                audioPlayer5.Play();
            }
            else
            {
                audioPlayer2.clip = bgmusic[index];
                audioPlayer2.Play();                
            }
            musicIndex = index;
        }
    }
}
