/*
 * Shares a fixed subject and body through the Android share sheet, and opens a store page for
 * rating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareAndRate : MonoBehaviour
{
    private string subject = "HELLO THERE";
    private string body = "https://play.google.com/store/apps/developer?id=sample%20studio&hl=en";



    public void OnAndroidTextSharingClick()
    {
        StartCoroutine(ShareAndroidText());
    }

    private IEnumerator ShareAndroidText()
    {
        yield return new WaitForEndOfFrame();

        // intentClass reads the static Intent constants, and intentObject is the ACTION_SEND
        // intent with a text/plain type.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        // The current Unity activity is needed to call startActivity.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // createChooser wraps the intent so the user picks the target app, with "Share Via" as its
        // title.
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);

        // GameObject.Find returns only active objects, so Panel_AppInfo must be active when this
        // line runs.
        GameObject sharepanel = GameObject.Find("Panel_AppInfo");
        sharepanel.SetActive(false);
    }


    public void OniOSTextSharingClick()
    {
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=sample%20studio&hl=en");
    }


}
