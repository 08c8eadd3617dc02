// Stand-in for the video player plug-in (not its code): a clip loads when its file is in
// StreamingAssets, then plays for a plain fixed length, advanced by the frame time times the speed
// that SetSpeed sets, and ends.
using System.IO;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE { NOT_READY, READY, PLAYING, PAUSED, STOPPED, END, ERROR }

    public float ClipLength = 5f;
    public string m_strFileName;
    MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    float played;
    float speed = 1f;

    public void Load(string strFileName)
    {
        m_strFileName = strFileName;
        played = 0f;
        state = File.Exists(Path.Combine(Application.streamingAssetsPath, strFileName)) ? MEDIAPLAYER_STATE.READY : MEDIAPLAYER_STATE.ERROR;
    }

    public void Play()
    {
        if (state == MEDIAPLAYER_STATE.READY || state == MEDIAPLAYER_STATE.PAUSED) state = MEDIAPLAYER_STATE.PLAYING;
    }

    public void UnLoad() { state = MEDIAPLAYER_STATE.NOT_READY; }

    public void SetSpeed(float fSpeed) { speed = fSpeed; }

    public MEDIAPLAYER_STATE GetCurrentState() { return state; }

    void Update()
    {
        if (state != MEDIAPLAYER_STATE.PLAYING) return;
        played += Time.deltaTime * speed;
        if (played >= ClipLength) state = MEDIAPLAYER_STATE.END;
    }
}
