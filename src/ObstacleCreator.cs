/*
 * Instantiates a random obstacle prefab from Obstacles at this object's position under
 * ParentTrasform, holding off while coins or power-ups pass through its trigger. Start schedules
 * the first spawn after 2 s. Each spawn computes finalcooltime, and the next spawn only starts
 * when a tracked object leaves the trigger, waiting that long. A repeat of the previous obstacle's
 * name is swapped for a neighbouring entry.
 */
using UnityEngine;
using System.Collections;

public class ObstacleCreator : MonoBehaviour 
{
	public Transform ParentTrasform;	
	public Spawn[] Obstacles;

	private float enemycooltime;

	//Spawn objects after random range
	public Vector2 spawntimerange;

	//Spawned objects list
	private string spawnedobjectname;
	private bool isnumbergenerated;
	private GameObject SpawnedObstacle;
	private IEnumerator coroutine;
	private float finalcooltime;
	public float mindelay = 1f;

	//On GameStart
	public void Start () {

		//Assign spawned object name with unknown at the start of the game
		spawnedobjectname = "unknown";
		if (coroutine == null)
		{
			coroutine = SpawnEnemies (2);
			StartCoroutine (coroutine);
		}
	}



	/// <summary>
	/// Coins or power-ups entering cancel the pending spawn held in coroutine.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Coin" || other.tag == "Multiplier" || other.tag == "Magnet" || other.tag == "Jetpack" || other.tag == "Specs" || other.tag == "Shield") {
			if (coroutine != null)
			{
				StopCoroutine (coroutine);
				coroutine = null;
			}
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Coin" || other.tag == "Multiplier" || other.tag == "Magnet" || other.tag == "Jetpack" || other.tag == "Specs" || other.tag == "Shield") {
			// isnumbergenerated stays true until that spawn finishes, so several objects leaving
			// in a row start only one spawn.
			if (!isnumbergenerated) {
				isnumbergenerated = true;
				StartCoroutine (SpawnEnemies (finalcooltime));
			}
		}
	}

	/// <summary>
	/// Spawning of Enemy Objects.
	/// </summary>
	private IEnumerator SpawnEnemies(float mycooltime)
	{

		yield return new WaitForSeconds (mycooltime);

		int r = UnityEngine.Random.Range (0, Obstacles.Length);
		SpawnedObstacle = Instantiate (Obstacles [r].spawnObject, transform.position, Quaternion.identity, ParentTrasform);
		// When the pick matches the last obstacle's name it is destroyed and the previous entry
		// used, or entry 1 when the pick was 0.
		if (SpawnedObstacle.gameObject.name == spawnedobjectname) {
			Destroy (SpawnedObstacle);
			if (r == 0) {
				SpawnedObstacle = Instantiate (Obstacles [1].spawnObject, transform.position, Quaternion.identity, ParentTrasform);
			}
			else {
				SpawnedObstacle = Instantiate (Obstacles [r - 1].spawnObject, transform.position, Quaternion.identity, ParentTrasform);
			}

		}

		//Gets spawn interval delay
		float speedfactor = MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.CurrentSpeed / MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed;
		// The delay shrinks with speed: range (2, 4), a roll of 3 and ratio 2 give 1.5, and
		// mindelay 1 makes finalcooltime 2.5.
		enemycooltime = UnityEngine.Random.Range (spawntimerange.x, spawntimerange.y) / speedfactor;

		//Check if spawned enemy has a duplicate
		spawnedobjectname = SpawnedObstacle.gameObject.name;
		finalcooltime = mindelay + enemycooltime;
		isnumbergenerated = false;
	}

	void OnDisable()
	{
		if (coroutine != null)
		{
			StopCoroutine (coroutine);
			coroutine = null;
		}
	}

}
