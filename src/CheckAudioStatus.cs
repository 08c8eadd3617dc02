using UnityEngine;

public class CheckAudioStatus : MonoBehaviour
{
    // Start is called before the first frame update
    public void Start()
    {
       
        // MusicStat 0 gives full volume and 1 mutes; any other value leaves the volume as set on
        // the component.
        if (PlayerPrefs.GetInt("MusicStat") == 0)
        {
                GetComponent<AudioSource>().volume = 1f;
        }
        
        if (PlayerPrefs.GetInt("MusicStat") == 1)
        {
              GetComponent<AudioSource>().volume = 0f;
        }
    }

  
}
