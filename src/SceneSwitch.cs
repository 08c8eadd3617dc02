/*
 * Loads the Unity scene whose name is passed to LoadScene, replacing the scene now open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwitch : MonoBehaviour
{
    public static SceneSwitch instance;
    public enum scenename { MainMenu,character,Game,
    GPGSLogin, FBLogin}
    scenename SceneName;

    public void LoadScene(string other)
    {
        SceneManager.LoadScene(other);
    }
}
