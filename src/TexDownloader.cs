using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Persistent singleton that downloads the billboard image, saves it under persistent storage and
/// loads it as a sprite.
/// </summary>
public class TexDownloader : MonoBehaviour
{
    public static TexDownloader TexDownloaderInstance;

    public Sprite DefaultSprite;
    public Sprite DownloadedSprite;

    public string URL = "http://assets.example:61287/gameAssets/OTR/ad_01.png";
    private string SaveLocation = string.Empty;
    private bool netStatus;

    private IEnumerator coroutine;
    private IEnumerator checkinternetcoroutine;

    private void Awake()
    {
        // A duplicate destroys its whole GameObject, including any other components on it.
        if (TexDownloaderInstance != null && TexDownloaderInstance != this)
        {
            Destroy(this.gameObject);
        }
        else if (TexDownloaderInstance == null)
        {
            TexDownloaderInstance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (coroutine == null)
        {
            coroutine = DownloadTex();
            StartCoroutine(coroutine);
        }

        // This is set after the coroutine starts but before the file write, because the download
        // always yields at least one frame first.
        SaveLocation = Application.persistentDataPath + "/BillboardTex.png";
    }

    public Sprite GetDownloadedSprite()
    {
        // Reads the singleton's sprite, which is null until a download has finished.
        return TexDownloaderInstance.DownloadedSprite;
    }

    IEnumerator DownloadTex()
    {
        if (checkinternetcoroutine == null)
        {
            checkinternetcoroutine = CheckInternetAndServerStatus();
            yield return StartCoroutine(checkinternetcoroutine);
        }

        if (!netStatus)
        {
            print("Can't download texture. Internet is not available.");
            yield break;
        }

        WWW www = new WWW(URL);

        // Gives up after about 5 seconds of smoothed frame time; a timeout clears netStatus so
        // nothing is written.
        float _timer = 0f;
        float _timeOut = 5f;
        bool _failed = false;

        while (!www.isDone)
        {
            if (_timer > _timeOut)
            {
                netStatus = false;
                _failed = true;
                break;
            }

            _timer += Time.smoothDeltaTime;

            yield return null;
        }

        if (!netStatus || www.error != null)
        {
            print("Can't download texture. Internet is not working.");
            yield break;
        }

        if (_failed)
        {
            www.Dispose();
        }

        // Each successful run overwrites the cached file.
        File.WriteAllBytes(SaveLocation, www.bytes);
        print("Texture has been succesfully saved!");

        Debug.Log("Billboard Image Location = " + SaveLocation);

        DownloadedSprite = LoadNewSprite(SaveLocation);

        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }

    }

    IEnumerator CheckInternetAndServerStatus()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            netStatus = false;
            print("Internet is not available");
            yield break;
        }

        WWW _www = new WWW(URL);
        yield return _www;

        // Any error other than a 500 response marks the server as unreachable; a 500 still counts
        // as reachable.
        if ((_www.error != null) && (_www.error != "500 Internal Server Error"))
        {
            netStatus = false;
            print(_www.error);
            yield break;
        }

        netStatus = true;

        if (checkinternetcoroutine != null)
        {
            StopCoroutine(checkinternetcoroutine);
            checkinternetcoroutine = null;
        }
    }

    /// <summary>
    /// Load a new Sprite
    /// </summary>
    /// <param name="FilePath">File path with extension (ex. Application.dataPath +"LoadedSprite.png <b>or</b> .jpg")</param>
    /// <param name="PixelsPerUnit">This will determine the size of the Sprite - how many pixels correspond to one Unity unit</param>
    /// <returns>Sprite of loaded texture</returns>
    public Sprite LoadNewSprite(string FilePath, float PixelsPerUnit = 100.0f, SpriteMeshType spriteType = SpriteMeshType.Tight)
    {

        // Create a new Sprite and Texture2D variable
        Sprite NewSprite = new Sprite();
        // A missing or undecodable file yields null, and reading its width below then throws.
        Texture2D SpriteTexture = LoadTexture(FilePath);

        // Create the new Sprite using the Texture2D and the parameters
        NewSprite = Sprite.Create(SpriteTexture, new Rect(0, 0, SpriteTexture.width, SpriteTexture.height), new Vector2(0, 0), PixelsPerUnit, 0, spriteType);

        return NewSprite;
    }

    public Sprite ConvertTextureToSprite(Texture2D texture, float PixelsPerUnit = 100.0f, SpriteMeshType spriteType = SpriteMeshType.Tight)
    {

        // Create a new Sprite from texture
        Sprite NewSprite = new Sprite();

        // Create the new Sprite using the Texture2D
        NewSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0), PixelsPerUnit, 0, spriteType);

        return NewSprite;
    }

    /// <summary>
    /// Load a Texture2D from an file path
    /// </summary>
    /// <param name="FilePath">File path with extension (ex. Application.dataPath +"LoadedSprite.png <b>or</b> .jpg")</param>
    /// <returns></returns>
    public Texture2D LoadTexture(string FilePath)
    {

        // Load a PNG or JPG file from disk to a Texture2D
        // Returns null if load fails

        if (File.Exists(FilePath))
        {
            byte[] FileData = File.ReadAllBytes(FilePath);
            // The 2x2 size is only initial; LoadImage resizes the texture to the decoded PNG or
            // JPG and returns false for other data.
            Texture2D Tex2D = new Texture2D(2, 2);

            if (Tex2D.LoadImage(FileData))
            {
                return Tex2D;
            }
        }

        return null;
    }
}
