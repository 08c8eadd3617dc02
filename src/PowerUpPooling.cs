/*
 * Holds power-up collectables and spawns them one at a time on request from the collectables
 * ObjectPooling. PowerUpCollectablesTimer spawns one now, then after a speed-scaled delay calls
 * CollectablePowerupcoinTimer on Collectables_ObjectPool. The next tick of that pool calls back
 * here, so the two classes run as a loop. Spawned items leave the list until
 * AddPowerCollectableBackToList returns them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PowerUp Collectables Pooling
/// </summary>
public class PowerUpPooling : MonoBehaviour {

	public Transform ParentTrasform;
	/// <summary>
	/// Spawn objects after random range
	/// </summary>
	public Vector2 spawntimerange;

	public List<GameObject> powerupcollectablelist = new List<GameObject>();

	void Awake() {
		gameObject.GetComponent<PowerUpPooling> ().enabled = true;
	}
		
	public void PowerUpCollectablesTimer() {
		powerUpCollectablesAppear ();
		float speedfactor = MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.CurrentSpeed / MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed;
		float minrange = spawntimerange.x / speedfactor;
		float maxrange = spawntimerange.y / speedfactor;

		// The delay scales down with speed and is clamped, minimum between 18 and spawntimerange.x
		// and maximum between 30 and y: (24, 36) with ratio 1.5 gives 16 and 24, hence 18 to 30 s.
		minrange = Mathf.Clamp (minrange, 18, spawntimerange.x);
		maxrange = Mathf.Clamp (maxrange, 30, spawntimerange.y);
		float poweruptimer = UnityEngine.Random.Range(minrange, maxrange);
		Invoke ("powerUpCollectablesAppearAfterTimer", poweruptimer);
	}

	void powerUpCollectablesAppearAfterTimer(){
		// Found by name, so the collectables pool must be named exactly this.
		GameObject collectablesobjectpool = GameObject.Find ("Collectables_ObjectPool");
		collectablesobjectpool.GetComponent<ObjectPooling> ().CollectablePowerupcoinTimer ();
	}

	public void powerUpCollectablesAppear() {

		int r = UnityEngine.Random.Range (0, powerupcollectablelist.Count);
		if (transform.name == "PowerUpCollectables_ObjectPool") {
			SpriteRenderer[] mysprites = powerupcollectablelist [r].GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer getmysprites in mysprites) {
				getmysprites.transform.name = "Coin";
				getmysprites.transform.localPosition = Vector3.zero;
			}
			Animator[] myanimators = powerupcollectablelist [r].GetComponentsInChildren<Animator> ();

			foreach (Animator myanims in myanimators) {
				if (myanims.GetCurrentAnimatorStateInfo (0).IsName ("CoinCollected01")) {
					myanims.Play ("CoinIdle01");
				}
				if (myanims.GetCurrentAnimatorStateInfo (0).IsName ("CoinCollected02")) {
					myanims.Play ("CoinIdle02");
				}
			}
		}

				powerupcollectablelist [r].GetComponent<PoolObject> ().ManualEnable ();
				powerupcollectablelist [r].transform.SetParent (ParentTrasform);
				// Moves the item to this pool's x while keeping its own y, with z at 0.
				powerupcollectablelist [r].transform.position = new Vector3 (transform.position.x, powerupcollectablelist [r].transform.position.y, 0);

				powerupcollectablelist.RemoveAt (r);

	}


	public void AddPowerCollectableBackToList(GameObject powercollectable){
		powerupcollectablelist.Add (powercollectable);
	}
}
