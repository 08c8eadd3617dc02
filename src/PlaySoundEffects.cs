using UnityEngine;

/// <summary>
/// Plays the game's sound effects through the AudioSource beside it.
/// </summary>
public class PlaySoundEffects : MonoBehaviour
{
    public AudioClip[] SoundEffects;

    public void PlaySFX(int index, bool loop)
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = SoundEffects[index];
        source.loop = loop;
        source.Play();
    }

    public void SetVolume(float volume)
    {
        GetComponent<AudioSource>().volume = volume;
    }
}
