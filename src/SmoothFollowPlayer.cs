/*
 * Each frame, eases this object's y toward the player's y plus 1.7, with x fixed at 0 and z at
 * -10. When there is no player, it is reset to the origin height.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class SmoothFollowPlayer : MonoBehaviour
{
    public float smooth;
    float tempposy;
    
    void LateUpdate()
    {
        if (PlayableCharacter.pcinstance != null)
        {
            tempposy = Mathf.Lerp(transform.position.y, PlayableCharacter.pcinstance.transform.position.y+1.7f, smooth * Time.smoothDeltaTime);
            // Caps y to the range 0 to 1. For example, a player at y 3 gives a target of 4.7, but
            // the position stops at 1.
            tempposy = Mathf.Clamp01(tempposy);
            transform.position = new Vector3(0,tempposy,-10);
        }
    }

    private void Update()
    {
        if(PlayableCharacter.pcinstance == null)
        {
            transform.position = new Vector3(0, 0, -10);
        }
    }
}
