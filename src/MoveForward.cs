using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

/// <summary>
/// While enabled, moves its object left with the level's current speed, bringing it to the
/// character.
/// </summary>
public class MoveForward : MonoBehaviour
{
    void Update()
    {
        transform.position = transform.position - new Vector3(LevelManager.Instance.CurrentSpeed * Time.deltaTime, 0f, 0f);
    }
}
