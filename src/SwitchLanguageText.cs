/*
 * Shows the Hindi or the English text object depending on the saved "font" preference. Any value
 * other than "hindi" selects English.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchLanguageText : MonoBehaviour
{
    public GameObject EnglishText;
    public GameObject HindiText;

    private void Start()
    {
        InitializeLanguageState();
    }

    public void InitializeLanguageState()
    {
        if (PlayerPrefs.GetString("font") == "hindi")
        {
            HindiText.SetActive(true);
            EnglishText.SetActive(false);
        }
        else
        {
            EnglishText.SetActive(true);
            HindiText.SetActive(false);
        }
    }
}
