/*
 * Shows a text graphic for a chosen video, picked by the saved "font" preference. Start hides
 * every graphic, and CheckVideoGraphicsStatus later activates one graphic from the pair that
 * belongs to the given video index.
 */
using UnityEngine;

public class VideoTextManager : MonoBehaviour
{
    /// <summary>
    /// Laid out in pairs per video: element 2n is the "hindi" version for video n and element 2n+1
    /// is the other, so indices 0 to 7 need at least 16 elements.
    /// </summary>
    public GameObject[] VideoTextgraphics;

	// Use this for initialization
	void Start ()
    {
        // Hides every graphic, so only those activated later are visible.
        foreach (GameObject myTextgraphics in VideoTextgraphics)
        {
            myTextgraphics.SetActive(false);
        }
	}
	
	public void CheckVideoGraphicsStatus(int videoindex)
    {
        // Example: videoindex 3 with font "hindi" activates element 6, otherwise element 7.
        // Indices outside 0 to 7 activate nothing.
        if(videoindex == 0)
        {
            if (PlayerPrefs.GetString("font") == "hindi")
                VideoTextgraphics[0].SetActive(true);
            else
                VideoTextgraphics[1].SetActive(true);
        }                  
        else if (videoindex == 1)
        {
            if (PlayerPrefs.GetString("font") == "hindi")
                VideoTextgraphics[2].SetActive(true);
            else
                VideoTextgraphics[3].SetActive(true);
        }
        else if (videoindex == 2)
        {
            if (PlayerPrefs.GetString("font") == "hindi")
                VideoTextgraphics[4].SetActive(true);
            else
                VideoTextgraphics[5].SetActive(true);
        }
        // The if chains test disjoint values, so at most one branch runs per call. Graphics shown
        // by earlier calls are not hidden here.
        if (videoindex == 3)
        {
            if (PlayerPrefs.GetString("font") == "hindi")
                VideoTextgraphics[6].SetActive(true);
            else
                VideoTextgraphics[7].SetActive(true);
        }
        else if (videoindex == 4)
        {
            if (PlayerPrefs.GetString("font") == "hindi")
                VideoTextgraphics[8].SetActive(true);
            else
                VideoTextgraphics[9].SetActive(true);
        }
        else if (videoindex == 5)
        {
            if (PlayerPrefs.GetString("font") == "hindi")
                VideoTextgraphics[10].SetActive(true);
            else
                VideoTextgraphics[11].SetActive(true);
        }

        if (videoindex == 6)
        {
            if (PlayerPrefs.GetString("font") == "hindi")
                VideoTextgraphics[12].SetActive(true);
            else
                VideoTextgraphics[13].SetActive(true);
        }
        else if (videoindex == 7)
        {
            if (PlayerPrefs.GetString("font") == "hindi")
                VideoTextgraphics[14].SetActive(true);
            else
                VideoTextgraphics[15].SetActive(true);
        }
    }
}
