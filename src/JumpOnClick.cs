/*
 * Forwards button presses to the Jumper on the object tagged Player, which Update looks up each
 * frame until it is found.
 */
using UnityEngine;

public class JumpOnClick : MonoBehaviour
{
    GameObject player;

    private void Update ()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
    }

    public void JumpNow ()
    {
        player.GetComponent<Jumper>().Jump();
    }

    public void DescentNow ()
    {
        player.GetComponent<Jumper>().Descent();
    }
}
