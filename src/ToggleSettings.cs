/*
 * Restores and edits sound, graphics-quality and settings-window choices kept in PlayerPrefs:
 * MusicStat (0 on, 1 off), Quality (Auto or Manual), HighQuality (0 low, 1 high) and
 * LanguageToGame. Start applies them, and the public methods rewrite the same keys. They also keep
 * ButtonGraphics in step, with entries 0 and 1 marking high and low quality and entries 2 and 3
 * marking music on and off.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ToggleSettings : MonoBehaviour {

    private AudioSource BGSound;
    public AudioSource[] audioeffects;
    public GameObject[] ButtonGraphics;

    public static ToggleSettings instance;

    public GameObject SettingWindow;

    public int TargetFrameRate = 60;

    // Use this for initialization
    void Start () {
        // Needs a scene object named BGSound with an AudioSource; all the music methods use this
        // reference.
        BGSound = GameObject.Find("BGSound").GetComponent<AudioSource>();

        // Disables Unity logging, which silences the Debug.Log calls in MusicOn and MusicOff.
        Debug.unityLogger.logEnabled = false;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        InitializeSoundSetting();
        InitializeQualitySetting();

        CheckLanguageToSettingStatus();
    }

    public void InitializeSoundSetting() {
        // GetInt returns 0 for a missing key, so a first run starts with music on; values other
        // than 0 and 1 change nothing here or in CheckSFXStatus.
        if (PlayerPrefs.GetInt("MusicStat") == 0) {
            //sound on
            ButtonGraphics[2].SetActive(true);
            ButtonGraphics[3].SetActive(false);
            if (BGSound.isPlaying == true) {

            }
            else {
                BGSound.Play();
            }
        }
        if (PlayerPrefs.GetInt("MusicStat") == 1) {
            //sound off
            ButtonGraphics[2].SetActive(false);
            ButtonGraphics[3].SetActive(true);
            if (BGSound.isPlaying == true) {
                BGSound.Stop();
            }
            else {

            }
        }
        CheckSFXStatus();
    }

    public void CheckSFXStatus() {
        if (PlayerPrefs.GetInt("MusicStat") == 0) {
            foreach (AudioSource Sound in audioeffects) {
                Sound.volume = 1f;
            }
        }
        else if (PlayerPrefs.GetInt("MusicStat") == 1) {
            foreach (AudioSource Sound in audioeffects) {
                Sound.volume = 0f;
            }
        }
    }

    public void CheckLanguageToSettingStatus() {
        if (PlayerPrefs.GetInt("LanguageToGame") == 1) {
            SettingWindow.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("LanguageToGame") == 0) {
            SettingWindow.SetActive(false);
        }
    }

    public void ChangeLanguageToSettingStatus()
    {
        PlayerPrefs.SetInt("LanguageToGame", 0);
    }

    /// <summary>
    /// Clearing the flag keeps the settings window from opening on a later start unless the flag is
    /// set to 1 again.
    /// </summary>
    private void OnDisable() {
        PlayerPrefs.SetInt("LanguageToGame", 0);
    }

    public void MusicOn() {
        PlayerPrefs.SetInt("MusicStat", 0);
        Debug.Log("Music Stat = "+PlayerPrefs.GetInt("MusicStat"));
        ButtonGraphics[2].SetActive(true);
        ButtonGraphics[3].SetActive(false);

        if (BGSound.isPlaying == true) {

        }
        else {
            BGSound.Play();
        }
        
        CheckSFXStatus();
    }

    public void MusicOff() {
        PlayerPrefs.SetInt("MusicStat", 1);
        Debug.Log("Music Stat = "+PlayerPrefs.GetInt("MusicStat"));
        ButtonGraphics[2].SetActive(false);
        ButtonGraphics[3].SetActive(true);

        if (BGSound.isPlaying == true) {
            BGSound.Stop();
        }
        else
        {

        }
        CheckSFXStatus();
    }

    public void InitializeQualitySetting() {

        // A missing key counts as Auto and is stored as Auto; the level then follows screen
        // height, so a height of 720 gives low quality and 1080 gives high.
        if (PlayerPrefs.HasKey("Quality") == false || PlayerPrefs.GetString("Quality") == "Auto") {
            PlayerPrefs.SetString("Quality", "Auto");

            if (Screen.currentResolution.height < 1080) {

                LowQualitySetting();
            }
            else {
                HighQualitySetting();
            }
        }

        // Manual reuses the HighQuality value saved by the last quality call; a missing key reads
        // 0 and gives low quality.
        if (PlayerPrefs.GetString("Quality") == "Manual") {
            if (PlayerPrefs.GetInt("HighQuality") == 0) {
                LowQualitySetting();
            }
            else if (PlayerPrefs.GetInt("HighQuality") == 1) {
                HighQualitySetting();
            }
        }
        
    }

    public void HighQualitySetting() {
        PlayerPrefs.SetInt("HighQuality", 1);
        ButtonGraphics[0].SetActive(true);
        ButtonGraphics[1].SetActive(false);

        // At 1080 rows or more, textures stay full size with vsync on; below that, textures are
        // halved, vsync goes off and the target is 60 frames per second.
        QualitySettings.vSyncCount = 1;
        if (Screen.currentResolution.height < 1080) {
            QualitySettings.masterTextureLimit = 1;
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        }
        else {
            QualitySettings.masterTextureLimit = 0;
        }
        
    }

    public void LowQualitySetting() {
        PlayerPrefs.SetInt("HighQuality", 0);
        ButtonGraphics[0].SetActive(false);
        ButtonGraphics[1].SetActive(true);

        // A texture limit of 2 keeps quarter-size textures below 1080 rows; a limit of 1 keeps
        // half-size textures at 1080 or more.
        QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        if (Screen.currentResolution.height < 1080) {
            QualitySettings.masterTextureLimit = 2;
        }
        else {
            QualitySettings.masterTextureLimit = 1;
        }
            
    }

    /// <summary>
    /// After the switch to Manual, the next start reloads the saved HighQuality choice instead of
    /// choosing by screen height.
    /// </summary>
    public void AutoToManualQualityShift() {
        if (PlayerPrefs.GetString("Quality") == "Auto") {
            PlayerPrefs.SetString("Quality", "Manual");
        }
    }

    public void ToggleBGVolume() {
        // Alternates between 0.5 and 0.3; a volume strictly between them, such as 0.4, is left
        // unchanged, and 1.0 drops to 0.3.
        if (BGSound.volume >= 0.5f) {
            BGSound.volume = 0.3f;
        }
        else if (BGSound.volume <= 0.3f) {
            BGSound.volume = 0.5f;
        }
    }
    
}
