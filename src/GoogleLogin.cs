/*
 * Wraps Google Play Games sign-in, achievements and the leaderboard behind Unity's Social API for
 * the rest of the game. Awake keeps one persistent instance reachable through the static field,
 * and Start activates the Play Games platform and authenticates. The other methods then go through
 * Social. Achievement and score reports run only while the local user is authenticated. Their
 * callbacks write each outcome twice, as a PlayerPrefs int (1 or 0) and as a matching field on
 * GameStats.instance, including a Failed flag that is set on failure and cleared on success.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GoogleLogin : MonoBehaviour
{
    /// <summary>
    /// First surviving instance; other scripts call through it, and copies created by later scene
    /// loads are destroyed in Awake.
    /// </summary>
    public static GoogleLogin instance;

    private int testachievementindex;

    /// <summary>
    /// Result of the latest authentication callback; the report methods check
    /// Social.localUser.authenticated instead.
    /// </summary>
    private bool IsGoogleSigned;

    /// <summary>
    /// IDs passed to Social.ReportProgress; each suffix number matches the case in
    /// UnlockAchievement that uses it, so achievement01 belongs to case 1.
    /// </summary>
    private string achievement01 = "ACHIEVEMENT_ID_01";
    private string achievement02 = "ACHIEVEMENT_ID_02";
    private string achievement03 = "ACHIEVEMENT_ID_03";
    private string achievement04 = "ACHIEVEMENT_ID_04";
    private string achievement05 = "ACHIEVEMENT_ID_05";
    private string achievement06 = "ACHIEVEMENT_ID_06";
    private string achievement07 = "ACHIEVEMENT_ID_07";
    private string achievement08 = "ACHIEVEMENT_ID_08";
    private string achievement09 = "ACHIEVEMENT_ID_09";
    private string achievement10 = "ACHIEVEMENT_ID_10";
    private string achievement11 = "ACHIEVEMENT_ID_11";

    /// <summary>
    /// Leaderboard ID passed to Social.ReportScore in PostLeaderboardScore.
    /// </summary>
    private string leaderboard = "LEADERBOARD_ID";

    void Awake()
    {
        // The first instance survives scene changes through DontDestroyOnLoad; any later copy
        // destroys its whole GameObject, not just this component.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Activate makes Play Games the Social.Active platform and has to run before
        // authenticating; the cast in GoogleSignOut also depends on it.
        PlayGamesPlatform.Activate();
        GoogleSignIn();
        // Logged right after the sign-in call, whatever the authentication outcome turns out to
        // be.
        Debug.Log("Google Automatic Signed In!");
    }

    public void GoogleSignIn()
    {
        // The result arrives in the callback; until then IsGoogleSigned keeps its previous value,
        // which is false at start.
        Social.localUser.Authenticate((bool success) =>
        {

            if (success)
            {
                IsGoogleSigned = true;
            }
            else
            {
                IsGoogleSigned = false;
            }

        });
    }

    /// <summary>
    /// Reports 100 percent progress, which unlocks the achievement, for index i from 1 to 11; any
    /// other value, or an unauthenticated user, does nothing and sets no flag.
    /// </summary>
    public void UnlockAchievement(int i)
    {
        if (Social.localUser.authenticated)
        {
            // Cases differ only in the ID and key names; for example, i = 6 reports achievement06
            // and writes SkateboardAcquired and SkateboardAcquiredFailed.
            switch (i)
            {
                case 1:
                    Social.ReportProgress(achievement01, 100.0f, (bool success) =>
                    {
                        // On success the unlock flag is set to 1 and the Failed flag is cleared to
                        // 0, so an earlier failure is overwritten.
                        if (success)
                        {
                            Debug.Log("You've Unlocked Run for 500 Achievement");
                            PlayerPrefs.SetInt("Run500", 1);
                            // The callback dereferences GameStats.instance, so that object has to
                            // exist when the report completes.
                            GameStats.instance.Run500 = true;
                            PlayerPrefs.SetInt("Run500Failed", 0);
                            GameStats.instance.Run500Failed = false;
                        }
                        else
                        {
                            // On failure only the Failed flag changes; an unlock stored earlier is
                            // left as it was.
                            PlayerPrefs.SetInt("Run500Failed", 1);
                            GameStats.instance.Run500Failed = true;
                        }
                    });
                    break;
                case 2:
                    Social.ReportProgress(achievement02, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Unlocked Run for 1500 Achievement");
                            PlayerPrefs.SetInt("Run1500", 1);
                            GameStats.instance.Run1500 = true;
                            PlayerPrefs.SetInt("Run1500Failed", 0);
                            GameStats.instance.Run1500Failed = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("Run1500Failed", 1);
                            GameStats.instance.Run1500Failed = true;
                        }
                    });
                    break;
                case 3:
                    Social.ReportProgress(achievement03, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Unlocked Run for 2500 Achievement");
                            PlayerPrefs.SetInt("Run2500", 1);
                            GameStats.instance.Run2500 = true;
                            PlayerPrefs.SetInt("Run2500Failed", 0);
                            GameStats.instance.Run2500Failed = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("Run2500Failed", 1);
                            GameStats.instance.Run2500Failed = true;
                        }
                    });
                    break;
                case 4:
                    Social.ReportProgress(achievement04, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Unlocked Run for 5000 Achievement");
                            PlayerPrefs.SetInt("Run5000", 1);
                            GameStats.instance.Run5000 = true;
                            PlayerPrefs.SetInt("Run5000Failed", 0);
                            GameStats.instance.Run5000Failed = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("Run5000Failed", 1);
                            GameStats.instance.Run5000Failed = true;
                        }
                    });
                    break;
                case 5:
                    Social.ReportProgress(achievement05, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Unlocked Run for 10000 Achievement");
                            PlayerPrefs.SetInt("Run10000", 1);
                            GameStats.instance.Run10000 = true;
                            PlayerPrefs.SetInt("Run10000Failed", 0);
                            GameStats.instance.Run10000Failed = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("Run10000Failed", 1);
                            GameStats.instance.Run10000Failed = true;
                        }
                    });
                    break;
                case 6:
                    Social.ReportProgress(achievement06, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Unlocked Skateboard Achievement");
                            PlayerPrefs.SetInt("SkateboardAcquired", 1);
                            GameStats.instance.SkateboardAcquired = true;
                            PlayerPrefs.SetInt("SkateboardAcquiredFailed", 0);
                            GameStats.instance.SkateboardAcquiredFailed = false;
                        }
                        else 
                        {
                            PlayerPrefs.SetInt("SkateboardAcquiredFailed", 1);
                            GameStats.instance.SkateboardAcquiredFailed = true;
                        }
                    });
                    break;
                case 7:
                    Social.ReportProgress(achievement07, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Unlocked Shield Achievement");
                            PlayerPrefs.SetInt("ShieldAcquired", 1);
                            GameStats.instance.ShieldAcquired = true;
                            PlayerPrefs.SetInt("ShieldAcquiredFailed", 0);
                            GameStats.instance.ShieldAcquiredFailed = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("ShieldAcquiredFailed", 1);
                            GameStats.instance.ShieldAcquiredFailed = true;
                        }
                    });
                    break;
                case 8:
                    Social.ReportProgress(achievement08, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Unlocked Jetpack Achievement");
                            PlayerPrefs.SetInt("JetpackAcquired", 1);
                            GameStats.instance.JetpackAcquired = true;
                            PlayerPrefs.SetInt("JetpackAcquiredFailed", 0);
                            GameStats.instance.JetpackAcquiredFailed = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("JetpackAcquiredFailed", 1);
                            GameStats.instance.JetpackAcquiredFailed = true;
                        }
                    });
                    break;
                case 9:
                    Social.ReportProgress(achievement09, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Unlocked Specs Achievement");
                            PlayerPrefs.SetInt("SpecsAcquired", 1);
                            GameStats.instance.SpecsAcquired = true;
                            PlayerPrefs.SetInt("SpecsAcquiredFailed", 0);
                            GameStats.instance.SpecsAcquiredFailed = false;
                        }
                        else 
                        {
                            PlayerPrefs.SetInt("SpecsAcquiredFailed", 1);
                            GameStats.instance.SpecsAcquiredFailed = true;
                        }
                    });
                    break;
                // Case 10 sets AllUpgradesFull and case 11 sets Collect100000Coins, each with its
                // Failed counterpart.
                case 10:
                    Social.ReportProgress(achievement10, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Fully Upgraded All Powerups Achievement");
                            PlayerPrefs.SetInt("AllUpgradesFull", 1);
                            GameStats.instance.AllUpgradesFull = true;
                            PlayerPrefs.SetInt("AllUpgradesFullFailed", 0);
                            GameStats.instance.AllUpgradesFullFailed = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("AllUpgradesFullFailed", 1);
                            GameStats.instance.AllUpgradesFullFailed = true;
                        }
                    });
                    break;
                case 11:
                    Social.ReportProgress(achievement11, 100.0f, (bool success) =>
                    {
                        if (success)
                        {
                            Debug.Log("You've Collected Coins 100000 Achievement");
                            PlayerPrefs.SetInt("Collect100000Coins", 1);
                            GameStats.instance.Collect100000Coins = true;
                            PlayerPrefs.SetInt("Collect100000CoinsFailed", 0);
                            GameStats.instance.Collect100000CoinsFailed = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("Collect100000CoinsFailed", 1);
                            GameStats.instance.Collect100000CoinsFailed = true;
                        }
                    });
                    break;
            }
        }
    }

    /// <summary>
    /// Opens the platform's achievements screen; unlike the report methods, it does not check
    /// authentication first.
    /// </summary>
    public void ShowachievementsUI()
    {
        Social.ShowAchievementsUI();
        Debug.Log("Achievement UI Shown");
    }

    public void PostLeaderboardScore()
    {
        // Reads the stored totalpoints value, which is 0 if the key was never written, and posts
        // it as the score.
        int scorevalue = PlayerPrefs.GetInt("totalpoints");

        Debug.Log("Total Score of " + scorevalue + " will be posted on leaderboard!");

        // Without an authenticated user nothing is sent, and ScorePostedOnLeaderboardFailed keeps
        // its earlier value.
        if (Social.localUser.authenticated)
        {
            // The int score widens to the long that ReportScore takes.
            Social.ReportScore(scorevalue, leaderboard, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Scores Posted On Leaderboard");
                    // Success clears the failure flag in both PlayerPrefs and GameStats; failure
                    // below sets both to the failed state.
                    PlayerPrefs.SetInt("ScorePostedOnLeaderboardFailed", 0);
                    GameStats.instance.ScorePostedOnLeaderboardFailed = false;
                }
                else
                {
                    Debug.Log("Login failed for some reason");
                    PlayerPrefs.SetInt("ScorePostedOnLeaderboardFailed", 1);
                    GameStats.instance.ScorePostedOnLeaderboardFailed = true;
                }
            });
        }
    }

    /// <summary>
    /// Opens the leaderboard screen, again without checking authentication first.
    /// </summary>
    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
        Debug.Log("Leaderboard UI Shown");
    }

    /// <summary>
    /// Casts Social.Active to PlayGamesPlatform, so it relies on Start having activated that
    /// platform; with any other active platform the cast throws InvalidCastException.
    /// </summary>
    public void GoogleSignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
}
