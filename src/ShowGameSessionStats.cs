/*
 * Fills 30 UI Text fields with stats for ten sessions read from PlayerPrefs. It runs once on Start
 * and again whenever InitializeSessionData is called.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

public class ShowGameSessionStats : MonoBehaviour
{
    /// <summary>
    /// Needs at least 30 entries, in groups of three per session: coins, distance, time. Session n
    /// field k sits at index (n-1)*3+k; for example, session 4 distance is 3*3+1 = 10.
    /// </summary>
    public Text[] sessionText;  

    // Start is called before the first frame update
    void Start()
    {
        InitializeSessionData();
        
    }

    public void InitializeSessionData()
    {
        // GetInt with no default returns 0 for a missing key, so sessions never saved show 0, and
        // their time shows as 0s.
        sessionText[0].text = PlayerPrefs.GetInt("TotalCoin1").ToString();
        sessionText[1].text = PlayerPrefs.GetInt("TotalDistance1").ToString();
        // Time values get an "s" suffix; coin and distance values are shown as bare numbers.
        sessionText[2].text = PlayerPrefs.GetInt("TotalTime1").ToString()+"s";

        sessionText[3].text = PlayerPrefs.GetInt("TotalCoin2").ToString();
        sessionText[4].text = PlayerPrefs.GetInt("TotalDistance2").ToString();
        sessionText[5].text = PlayerPrefs.GetInt("TotalTime2").ToString() + "s";

        sessionText[6].text = PlayerPrefs.GetInt("TotalCoin3").ToString();
        sessionText[7].text = PlayerPrefs.GetInt("TotalDistance3").ToString();
        sessionText[8].text = PlayerPrefs.GetInt("TotalTime3").ToString() + "s";

        sessionText[9].text = PlayerPrefs.GetInt("TotalCoin4").ToString();
        sessionText[10].text = PlayerPrefs.GetInt("TotalDistance4").ToString();
        sessionText[11].text = PlayerPrefs.GetInt("TotalTime4").ToString() + "s";

        sessionText[12].text = PlayerPrefs.GetInt("TotalCoin5").ToString();
        sessionText[13].text = PlayerPrefs.GetInt("TotalDistance5").ToString();
        sessionText[14].text = PlayerPrefs.GetInt("TotalTime5").ToString() + "s";

        sessionText[15].text = PlayerPrefs.GetInt("TotalCoin6").ToString();
        sessionText[16].text = PlayerPrefs.GetInt("TotalDistance6").ToString();
        sessionText[17].text = PlayerPrefs.GetInt("TotalTime6").ToString() + "s";

        sessionText[18].text = PlayerPrefs.GetInt("TotalCoin7").ToString();
        sessionText[19].text = PlayerPrefs.GetInt("TotalDistance7").ToString();
        sessionText[20].text = PlayerPrefs.GetInt("TotalTime7").ToString() + "s";

        sessionText[21].text = PlayerPrefs.GetInt("TotalCoin8").ToString();
        sessionText[22].text = PlayerPrefs.GetInt("TotalDistance8").ToString();
        sessionText[23].text = PlayerPrefs.GetInt("TotalTime8").ToString() + "s";

        sessionText[24].text = PlayerPrefs.GetInt("TotalCoin9").ToString();
        sessionText[25].text = PlayerPrefs.GetInt("TotalDistance9").ToString();
        sessionText[26].text = PlayerPrefs.GetInt("TotalTime9").ToString() + "s";

        // Session 10 fills indexes 27 to 29. Adding a session means a larger array and another
        // block that follows the same key pattern.
        sessionText[27].text = PlayerPrefs.GetInt("TotalCoin10").ToString();
        sessionText[28].text = PlayerPrefs.GetInt("TotalDistance10").ToString();
        sessionText[29].text = PlayerPrefs.GetInt("TotalTime10").ToString() + "s";
    }

}
