/*
 * Drives timed spawning from pools of objects already in the scene, with one component per pool
 * and its role picked by ObjectPool. Start copies spawnedobjects into the working list for that
 * role and starts a coroutine chain that restarts itself. Collectables alternate coins and
 * power-up coins, and count ticks to hand enemy timing to EnemyPooling. Background elements spawn
 * at speed-scaled gaps, and special power-ups spawn from those bought in PlayerPrefs. Each spawn
 * enables the object through PoolObject and reparents it under ParentTrasform, and the timed waits
 * hold while GameManager status is Tutorial.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

///<summary>
/// This script is for spawning game items or objects using pooling.
/// </summary>
public class ObjectPooling : MonoBehaviour {

	#region================================= OBJECT POOLING ============================================

	//Defines list type
	/// <summary>
	/// 0 = background, 1 = collectables, 2 = specialpowerups
	/// </summary>
	public enum objectpool
	{
		background = 0,
		collectables = 1,
		specialpowerups = 2
	}

	//Count Power-Up Appearance
	[HideInInspector]
	public int powerupcountercount;

	//Count Power-Up Appearance
	[HideInInspector]
	public int powerupcounter;

	//Count enemy Appearance
	[HideInInspector]
	public int enemycountercount;

	//Count enemy Appearance
	[HideInInspector]
	public int enemycounter;

	//Assign Parent position
	public Transform ParentTrasform;

	//Gets every element under one pool
	public GameObject[] spawnedobjects;

	/// <summary>
	/// Spawn objects after random range
	/// </summary>
	public Vector2 spawntimerange;

	//Name of the last spawned special power-up
	private string spawnedobjectname;

	/// <summary>
	/// Defines a value on the list.
	/// Depending on the value being selected
	/// On a list, it must have a value of its own.
	/// </summary>
	public objectpool ObjectPool;
	/// <summary>
	/// Found by name in Start; SpawnEnemy forwards its chosen enemy delay here.
	/// </summary>
	[HideInInspector]
	public EnemyPooling enemypooling;
	[HideInInspector]
	public PowerUpPooling poweruppooling;

	//Enemy appear last cooltime
	public float enemycooltime;

	/// <summary>
	/// Set by CollectablePowerupcoinTimer; while true, the next collectable tick spawns a power-up
	/// coin instead of a coin, and that spawn clears it again.
	/// </summary>
	private bool powerupcollectablecoinstatus;
	/// <summary>
	/// Special power-ups the player bought, filled in Start from PlayerPrefs; a spawn leaves its
	/// entry in the list so it can be chosen again later.
	/// </summary>
	private List<GameObject> specialpoweruplist = new List<GameObject>();
	/// <summary>
	/// Coins ready to spawn; each spawn removes its pick and AddCollectableCoinBackToList puts
	/// coins back.
	/// </summary>
	private List<GameObject> collectablecoinlist = new List<GameObject>();
	private List<GameObject> bgelementslist = new List<GameObject>();
	/// <summary>
	/// Ratio of current to initial level speed, refreshed on each collectable tick: 1 at the
	/// starting speed, 1.5 at half again as fast.
	/// </summary>
	public float speedfactor = 0.1f;
	/// <summary>
	/// Handle of the newest link in the collectable chain; null means stopped, which blocks a
	/// second chain from starting and stops a running link from rescheduling.
	/// </summary>
	private IEnumerator collectablecoroutine;

	/// <summary>
	/// Switches the component off at load so no spawning starts until something enables it, such as
	/// PowerUpgradeTutorial for the special power-up pool; Start then runs on that first enable.
	/// </summary>
	void Awake () {
		//Disable Pooling Script ( Return to normal )
		gameObject.GetComponent<ObjectPooling> ().enabled = false;
	}

	/// <summary>
	/// Resets the tick counters and the power-up flag; with enemycounter at 0 the first collectable
	/// tick would spawn an enemy unless Start sets a larger count.
	/// </summary>
	void OnEnable()
	{
		enemycountercount = 0;
		enemycounter = 0;
		powerupcountercount = 0;
		powerupcollectablecoinstatus = false;
	}

	//On GameStart
	public void Start () {

		// Both helpers are looked up by object name, so the scene needs objects named exactly
		// this, each carrying the matching component.
		enemypooling = GameObject.Find ("Enemy_ObjectPool").GetComponent<EnemyPooling> ();
		poweruppooling = GameObject.Find ("PowerUpCollectables_ObjectPool").GetComponent<PowerUpPooling> ();

		//Assign spawned object name with unknown at the start of the game
		spawnedobjectname = "unknown";
		switch (ObjectPool) {
		case objectpool.collectables:
			// The collectables chain only starts here once the GameInstructions preference is 1;
			// otherwise the pool waits for StartCollectablesSpawn.
			if (PlayerPrefs.HasKey ("GameInstructions") && PlayerPrefs.GetFloat ("GameInstructions") == 1) {
				//Count and add list
				foreach (GameObject collectables in spawnedobjects) {
					collectablecoinlist.Add (collectables);
				}

				// The null check keeps a second chain from starting if StartCollectablesSpawn
				// already ran; the first tick waits 2 seconds.
				if (collectablecoroutine == null) {
					collectablecoroutine = SpawnCollectables (2);
					StartCoroutine (collectablecoroutine);
				}
				// Before the power upgrade the first power-up coin comes after 30 to 40 s and the
				// first enemy after 8 or 9 ticks, against 12 to 16 s and 6 or 7 ticks after it;
				// Random.Range with ints excludes the upper bound.
				if (PowerUpgradeTutorial.powerupgradeinstruction == 0) {
					Invoke ("CollectablePowerupcoinTimer", UnityEngine.Random.Range(30f,40f));
					enemycounter = UnityEngine.Random.Range (8, 10);
				} else if (PowerUpgradeTutorial.powerupgradeinstruction == 1) {
					Invoke ("CollectablePowerupcoinTimer", UnityEngine.Random.Range(12f,16f));
					enemycounter = UnityEngine.Random.Range (6, 8);
				}

			}
			break;
		case objectpool.background:
			//Count and add list
			foreach (GameObject bgelements in spawnedobjects) {
				bgelementslist.Add (bgelements);
			}
			// Starts the background chain after 0.1 s.
			StartCoroutine(SpawnBackgroundObjects(0.1f));
			break;
		case objectpool.specialpowerups:
			// After the upgrade the first special power-up comes 35 to 49 s in; the purchase
			// checks below fill the list either way.
			if (PowerUpgradeTutorial.powerupgradeinstruction == 1) {
				Startspecialpowerup (UnityEngine.Random.Range (35, 50));
				Debug.Log ("Started Special PowerUp Pool!");
			}
			//List of Purchased Power-Ups
			if (PlayerPrefs.HasKey ("poweruppurchased2") && PlayerPrefs.GetInt ("poweruppurchased2") == 1)
				specialpoweruplist.Add (spawnedobjects [0]);
			// Keys poweruppurchased2 through poweruppurchased5 map to spawnedobjects 0 through 3,
			// so every index whose key is set must exist in spawnedobjects.
			if (PlayerPrefs.HasKey ("poweruppurchased3") && PlayerPrefs.GetInt ("poweruppurchased3") == 1)
				specialpoweruplist.Add (spawnedobjects [1]);
			if (PlayerPrefs.HasKey ("poweruppurchased4") && PlayerPrefs.GetInt ("poweruppurchased4") == 1)
				specialpoweruplist.Add (spawnedobjects [2]);
			if (PlayerPrefs.HasKey ("poweruppurchased5") && PlayerPrefs.GetInt ("poweruppurchased5") == 1)
				specialpoweruplist.Add (spawnedobjects [3]);
			break;
		}

	

	}

	/// <summary>
	/// Public restart for the collectable chain; does nothing while a chain is already held in
	/// collectablecoroutine.
	/// </summary>
	public void StartCollectablesSpawn(float delay){
		if (collectablecoroutine == null) {
			collectablecoroutine = SpawnCollectables(delay);
			StartCoroutine (collectablecoroutine);
		}
	}

	/// <summary>
	/// Stops the current link and clears the handle, which also keeps any running link from
	/// scheduling another.
	/// </summary>
	public void StopCollectablesSpawn(){
		if (collectablecoroutine != null) {
			StopCoroutine (collectablecoroutine);
			collectablecoroutine = null;
		}
	}

	/// <summary>
	/// One tick of the collectable chain: wait, pick the next gap, maybe time an enemy, spawn a
	/// coin or power-up coin, then start the next tick with the new gap.
	/// </summary>
	private IEnumerator SpawnCollectables (float collectablescooltime)
	{
		// Once the game is over the tick does nothing, so the chain ends.
		if (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status != MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.GameOver) {

			float time = 0;
			// Frame time is counted only outside Tutorial status, so the wait holds during the
			// power-upgrade pause instead of running out.
			while (time < collectablescooltime) {
				if (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status != MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.Tutorial)
					time += Time.deltaTime;
				yield return null;
				}			

				speedfactor = MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.CurrentSpeed / MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed;
		
		
				// Faster runs shorten the gap by how far the speed ratio exceeds 1: with
				// spawntimerange (2, 4) and speedfactor 1.5, min is 1.5 and max 3.5; the clamps
				// hold the minimum between 0.75 and spawntimerange.x and the maximum between 1.5
				// and spawntimerange.y.
				float mincooltime = spawntimerange.x - (speedfactor - 1);
				float maxcooltime = spawntimerange.y - (speedfactor - 1);

				mincooltime = Mathf.Clamp (mincooltime, 0.75f, spawntimerange.x);
				maxcooltime = Mathf.Clamp (maxcooltime, 1.5f, spawntimerange.y);
		
				collectablescooltime = UnityEngine.Random.Range (mincooltime, maxcooltime);	

				// Counts ticks since the last enemy. SpawnEnemy zeroes the count and the increment
				// below makes it 1, so with enemycounter 4 the next enemy is timed on the fourth
				// tick after.
				if (enemycountercount == enemycounter) {
					SpawnEnemy (collectablescooltime);
					Debug.Log ("Spawning Enemy!!");
				}
				enemycountercount = enemycountercount + 1;

				// Coins only appear in GameInProgress, but the chain keeps ticking in other
				// states.
				if (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.GameInProgress) {
					switch (powerupcollectablecoinstatus) {
					case false:
						SpawnCollectableCoin ();
					break;
					case true:
						SpawnCollectablePowerupCoin ();
					break;
					}
				}


				// Reschedules only while the handle is set, and stores the new link so
				// StopCollectablesSpawn stops the newest one.
				if (collectablecoroutine != null) {
					collectablecoroutine = SpawnCollectables (collectablescooltime);
					StartCoroutine (collectablecoroutine);
				}


		}
	}

	/// <summary>
	/// Places the enemy inside the current gap, at least 0.5 s from either end, and picks how many
	/// ticks until the next, more the further speed has moved from the initial speed.
	/// </summary>
	public void SpawnEnemy(float collectablescooltime){
		enemycountercount = 0;
		enemycooltime = UnityEngine.Random.Range (0.5f, collectablescooltime - 0.5f);
		float speeddifference = Mathf.Abs (MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.CurrentSpeed - MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed);

					// A speed difference of 0 to 20 gives 4 or 5 ticks, above 20 up to 40 gives 5
					// or 6, and beyond 40 gives 6 or 7.
					if (speeddifference >= 0f && speeddifference <= 20f) {
						enemycounter = UnityEngine.Random.Range (4, 6);
					} else if (speeddifference > 20f && speeddifference <= 40f) { 
						enemycounter = UnityEngine.Random.Range (5, 7);
					} else if (speeddifference > 40f) {
						enemycounter = UnityEngine.Random.Range (6, 8);
					}
					enemypooling.EnemyTimer (enemycooltime);
	}

	/// <summary>
	/// Clears the power-up flag, then picks a random coin from the ready list. It enables and
	/// reparents that coin and removes it from the list.
	/// </summary>
	public void SpawnCollectableCoin(){
		powerupcollectablecoinstatus = false;
		int r = UnityEngine.Random.Range (0, collectablecoinlist.Count);
		if (transform.name == "Collectables_ObjectPool") {
			powerupcountercount++;
			// Renames child sprites and recentres them, and returns animators still in a collected
			// state to idle, so a reused coin looks fresh.
			SpriteRenderer[] mysprites = collectablecoinlist [r].GetComponentsInChildren<SpriteRenderer> ();
			foreach (SpriteRenderer getmysprites in mysprites) {
				getmysprites.transform.name = "Coin";
				getmysprites.transform.localPosition = Vector3.zero;
			}
			Animator[] myanimators = collectablecoinlist [r].GetComponentsInChildren<Animator> ();

			foreach (Animator myanims in myanimators) {
				if (myanims.GetCurrentAnimatorStateInfo (0).IsName ("CoinCollected01")) {
					myanims.Play ("CoinIdle01");
				}
				if (myanims.GetCurrentAnimatorStateInfo (0).IsName ("CoinCollected02")) {
					myanims.Play ("CoinIdle02");
				}
			}
			}
				collectablecoinlist [r].GetComponent<PoolObject> ().ManualEnable ();
				collectablecoinlist [r].transform.SetParent (ParentTrasform);
				// Stays out of the list until AddCollectableCoinBackToList returns it.
				collectablecoinlist.RemoveAt (r);

	}

	/// <summary>
	/// Clears the flag first so the next tick goes back to coins; PowerUpPooling spawns one
	/// power-up and later sets the flag again through CollectablePowerupcoinTimer.
	/// </summary>
	public void SpawnCollectablePowerupCoin(){

		powerupcollectablecoinstatus = false;
		GameObject powerupobjectpool = GameObject.Find ("PowerUpCollectables_ObjectPool");
		powerupobjectpool.GetComponent<PowerUpPooling> ().PowerUpCollectablesTimer ();
	}

	/// <summary>
	/// Called by Invoke from Start and by PowerUpPooling after its timer.
	/// </summary>
	public void CollectablePowerupcoinTimer(){
		powerupcollectablecoinstatus = true;
	}

	/// <summary>
	/// Spawning of Background Objects.
	/// Spawns the background objects once the run awakens.
	/// </summary>
	IEnumerator SpawnBackgroundObjects(float bgcooltime)
	{

		yield return new WaitForSeconds (bgcooltime);
		while (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.Tutorial) {
			yield return null;
		}

		// Only the pool named BGElements_ObjectPool spawns, and the chain continues only in
		// GameInProgress.
		if (transform.name == "BGElements_ObjectPool") {
			int r = UnityEngine.Random.Range (0, bgelementslist.Count);

			bgelementslist [r].GetComponent<PoolObject> ().ManualEnable (); 
			bgelementslist [r].transform.SetParent (ParentTrasform);
			float speedfactor = MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.CurrentSpeed / MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed;
			// The gap runs from spawntimerange.x up to y divided by the speed ratio: with (1, 4)
			// and ratio 2 it is 1 to 2 s.
			bgcooltime = UnityEngine.Random.Range (spawntimerange.x, spawntimerange.y / speedfactor);
			bgelementslist.RemoveAt (r); 
			if (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.GameInProgress) {
				StartCoroutine (SpawnBackgroundObjects (bgcooltime));
			}
		}

	}

	/// <summary>
	/// Starts one special power-up chain after starttimer seconds.
	/// </summary>
	public void Startspecialpowerup(float starttimer) {
		StartCoroutine (Spawnspecialpowerups (starttimer));
	}
		
	/// <summary>
	/// Spawning of Power-up Objects.
	/// </summary>
	IEnumerator Spawnspecialpowerups(float specialpowerupcooltime)
	{
		yield return new WaitForSeconds (specialpowerupcooltime);
		while (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.Tutorial) {
			yield return null;
		}
		int r = 0;

		//To avoid repeating spawning of a gameobject, the first else if is made
		//or if the spawned pool has only one element, spawn random number is 0.
		if (specialpoweruplist.Count >= 2) {
			// With two or more bought, rerolls until the pick differs by name from the last spawn,
			// so the same power-up doesn't appear twice in a row.
			r = UnityEngine.Random.Range (0, specialpoweruplist.Count);
			while (specialpoweruplist [r].gameObject.name == spawnedobjectname) {
				r = UnityEngine.Random.Range (0, specialpoweruplist.Count);	
			}
		} else if (specialpoweruplist.Count == 1) {
			r = 0;
		} else {
			// Nothing purchased: nothing to spawn.
			yield break;
		}
		// Remembered for the repeat check on the next spawn.
		spawnedobjectname = specialpoweruplist [r].gameObject.name;
		specialpoweruplist [r].GetComponent<PoolObject> ().ManualEnable (); 
		specialpoweruplist [r].transform.SetParent (ParentTrasform);
		specialpoweruplist [r].GetComponent<MoveForward> ().enabled = true;
	
		//Gets spawn interval delay
		float speedfactor = MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.CurrentSpeed / MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed;
		// The gap scales down with speed and is clamped, min between 25 and spawntimerange.x and
		// max between 30 and y: with (40, 60) and ratio 2 that gives 20 and 30, so 25 to 30 s.
		float minrange = spawntimerange.x / speedfactor;
		float maxrange = spawntimerange.y / speedfactor;

		minrange = Mathf.Clamp (minrange, 25, spawntimerange.x);
		maxrange = Mathf.Clamp (maxrange, 30, spawntimerange.y);

		float poweruptimer = UnityEngine.Random.Range(minrange, maxrange);
		// The chain continues only while the game is in progress.
		if (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.GameInProgress) {
			StartCoroutine (Spawnspecialpowerups (poweruptimer));
		}
	}

	/// <summary>
	/// Adds the first purchasable power-up if its flag is set and it isn't listed yet, then starts
	/// a spawn chain after 0.1 s.
	/// </summary>
	public void AddSkateboardPowerupInList(){
		//List of Purchased Power-Ups
		if (PlayerPrefs.HasKey ("poweruppurchased2") && PlayerPrefs.GetInt ("poweruppurchased2") == 1 && !specialpoweruplist.Contains (spawnedobjects [0]))
			specialpoweruplist.Add (spawnedobjects [0]);
		Startspecialpowerup (0.1f);
	}

	/// <summary>
	/// Called when a background element comes back, making it available to spawn again.
	/// </summary>
	public void AddBackgroundElementsBackToList(GameObject bgelements){
		bgelementslist.Add (bgelements);
	}

	public void AddCollectableCoinBackToList(GameObject collectablecoin){
		collectablecoinlist.Add (collectablecoin);
	}

	#endregion

	/// <summary>
	/// Resets the tick counters and flag; enemycounter keeps its value until OnEnable zeroes it.
	/// </summary>
	void OnDisable()
	{
		enemycountercount = 0;
		powerupcountercount = 0;
		powerupcollectablecoinstatus = false;
	}


}
