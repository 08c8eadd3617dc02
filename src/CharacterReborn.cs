using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the character: the shield makes it invincible, and a flight's start and end make its
/// sprites blink.
/// </summary>
public class CharacterReborn : MonoBehaviour
{
    [HideInInspector]
    public bool IsInvinsible;
    public float BlinkDuration = 1f;
    public float BlinkInterval = 0.1f;

    public void Characterblinking()
    {
        StartCoroutine(Blink());
    }

    IEnumerator Blink()
    {
        // The character's own sprite is the one with its Animator.
        SpriteRenderer sprite = GetComponentInChildren<Animator>().GetComponent<SpriteRenderer>();
        for (float t = 0f; t < BlinkDuration; t += BlinkInterval)
        {
            sprite.enabled = !sprite.enabled;
            yield return new WaitForSeconds(BlinkInterval);
        }
        sprite.enabled = true;
    }
}
