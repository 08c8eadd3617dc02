/*
 * Both Unity callbacks are empty, so the component has no runtime effect.
 */
using UnityEngine;

public class ManageGameCenter : MonoBehaviour
{
    private void Start ()
    {
    }

    private void Update ()
    {
    }
}
