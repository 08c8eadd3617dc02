using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

//This script is to randomly select a collectable to be shown.
//This script also sets the timer for the collectable object.
[System.Serializable]
public class SpawnRandomObjects
{
    public GameObject spawnableObject;
    public int minprobabilityrange;
    public int maxprobabilityrange;
}

public class CreateRandomObjects : MonoBehaviour

{
    public Transform ParentTrasform;
    public Spawn[] Obstacles;
    public static float collectablescooltime;

    public float mindelay = 1f;
    
    public Vector2 spawntimerange;

    //Name of the object that was shown before.
    private string spawnedobjectname;

    private GameObject SpawnedObstacle;

    private IEnumerator coroutine;

    public void Start()
    {
        spawnedobjectname = "unknown";

        // The spawning loop starts only after the game instructions have been seen, and only once
        // per enable.
        if (coroutine == null && PlayerPrefs.HasKey("GameInstructions") && PlayerPrefs.GetFloat("GameInstructions") == 1)
        {
            // A short first delay so the first collectable appears almost at once.
            coroutine = SpawnRandomObjects(0.1f);

            StartCoroutine(coroutine);
        }
    }


    IEnumerator SpawnRandomObjects(float mycooltime)
    {

        yield return new WaitForSeconds(mycooltime);

        //Pick a random GameObject.
        int i = Random.Range(0, Obstacles.Length);

        SpawnedObstacle = Instantiate(Obstacles[i].spawnObject, transform.position, Quaternion.identity, ParentTrasform);

        // When the same prefab as last time is picked, it is destroyed and a neighbouring entry is
        // spawned instead.
        if (SpawnedObstacle.gameObject.name == spawnedobjectname) {

            Destroy(SpawnedObstacle);

            if (i == 0)
            {
                SpawnedObstacle = Instantiate(Obstacles[1].spawnObject, transform.position, Quaternion.identity, ParentTrasform);
            }
            else
            {
                SpawnedObstacle = Instantiate(Obstacles[i - 1].spawnObject, transform.position, Quaternion.identity, ParentTrasform);
            }
        }

        // Ratio of current to starting speed; at double speed the wait range is halved.
        float speedfactor = LevelManager.Instance.CurrentSpeed / LevelManager.Instance.InitialSpeed;

        // Example: with a range of 4 to 8 and a speed factor of 2, the wait is between 2 and 4
        // seconds.
        collectablescooltime = Random.Range(spawntimerange.x / speedfactor, spawntimerange.y / speedfactor);

        spawnedobjectname = SpawnedObstacle.gameObject.name;

        // The minimum delay is added so spawns never come closer together than mindelay.
        float finalcooltime = mindelay + collectablescooltime;

        // Each run schedules the next one, so spawning continues until the object is disabled.
        StartCoroutine(SpawnRandomObjects(finalcooltime));

    }

    void OnDisable()
    {

        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }

}
