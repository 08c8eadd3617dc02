/*
 * Saves the chosen language under the PlayerPrefs key font, then tells every SwitchLanguageText in
 * LanguageTextHolders to reload, so the text changes at once.
 */
using UnityEngine;

public class SetLanguagePrefs : MonoBehaviour
{
    public GameObject[] LanguageTextHolders;

   public void ChangeToHindi()
    {
        PlayerPrefs.SetString("font", "hindi");
        LoadLanguageText();
    }
    public void ChangeToEnglish()
    {
        PlayerPrefs.SetString("font", "english");
        LoadLanguageText();
    }


    public void LoadLanguageText()
    {
        foreach (var item in LanguageTextHolders)
        {
            // Each holder must carry a SwitchLanguageText component, or this call throws.
            item.GetComponent<SwitchLanguageText>().InitializeLanguageState();
        }
    }
}
