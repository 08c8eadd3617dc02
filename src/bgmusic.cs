/*
 * Starts an intro track and swaps to a looping track 15.5 seconds later, but only when the saved
 * MusicStat value is 0; a video track can replace either.
 */
using UnityEngine;

//This script handles the background music of the project.
public class bgmusic : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("MusicStat") == 0)
        {
            StartAudioSwitching();
        }   
    }

    public void CancelAudioSwitching()
    {
        CancelInvoke("ChangeAudio");

    }
    public void StartAudioSwitching()
    {
            GetComponent<AudioSource>().clip = Resources.Load("Sounds/BackgroundTrackIntro") as AudioClip;
            GetComponent<AudioSource>().Play();
            // ChangeAudio is invoked by name, so renaming it breaks the swap; CancelAudioSwitching
            // only helps before it fires.
            Invoke("ChangeAudio", 15.5f);   
    }
    public void ChangeAudio()

    {

            GetComponent<AudioSource>().clip = Resources.Load("Sounds/BackgroundTrackLoop") as AudioClip;
            GetComponent<AudioSource>().Play();
    }

    public void SwitchBGMusicToVideoMusic()
    {
        if (IsInvoking("ChangeAudio"))
        {
            CancelInvoke("ChangeAudio");
        }

        // The video clip is always assigned but plays only while MusicStat is 0.
        GetComponent<AudioSource>().clip = Resources.Load("Sounds/VideoBGTrack") as AudioClip;
        if (PlayerPrefs.GetInt("MusicStat") == 0)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}   
