/*
 * Runs the power-upgrade pause and resume around a coin-bag reward. StartPowerPurchase saves the
 * level speed, sets Tutorial status and stops the level, which also holds the spawn timers in
 * ObjectPooling. It slows the character's animator and stops its particles. PowerPurchaseFinished
 * reverses this, stores PowerUpgradeInstruction as 1, enables the special power-up pool and adds
 * the skateboard power-up to it. It hides the reward elements 5 s later, and the static
 * powerupgradeinstruction mirrors the stored value so ObjectPooling.Start can pick its timings.
 */
using UnityEngine;

public class PowerUpgradeTutorial : MonoBehaviour {

	public static PowerUpgradeTutorial instance = null;

	public GameObject CoinBagRewardElements;
	public GameObject RewardPowerup;
	public Transform LevelTransform;
	public GameObject SpecialPowerUpPool;
	[HideInInspector]
	public bool CoinBagPowerPurchaseStatus;

	public static int powerupgradeinstruction;
	private float templevelspeed;
	void Awake () {

		// Keeps the first instance; later ones don't replace it.
		if (instance == null) {
			instance = this;
		}

	}

	void Start () {
		// GetInt gives 0 when the key is missing, so a new player starts at 0.
		powerupgradeinstruction = PlayerPrefs.GetInt ("PowerUpgradeInstruction");
	}

	public void PowerPurchaseFinished() {

		MoreMountains.InfiniteRunnerEngine.GameManager.Instance.SetStatus (MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.GameInProgress);
		Debug.Log ("Skateboard Power Upgraded!!");
		// The animator under child index 2 of the reward elements plays the clip that hides the
		// upgrade prompt.
		CoinBagRewardElements.transform.GetChild (2).GetComponentInChildren<Animator> ().Play ("HidePowerUpgrade");

		// Passes the saved speed to AddSpeed, but if the level was below its initial speed passes
		// InitialSpeed plus 4 instead: initial 10 and saved 8 give 14.
		if (templevelspeed >= MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed) {
			MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.AddSpeed (templevelspeed);
		} else if (templevelspeed < MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed) {
			MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.AddSpeed (MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed + 4f);
		}
		MoreMountains.InfiniteRunnerEngine.PlayableCharacter.pcinstance.GetComponentInChildren<Animator> ().speed = 1f;
		if (MoreMountains.InfiniteRunnerEngine.PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem> () != null) {
			MoreMountains.InfiniteRunnerEngine.PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem> ().Play ();
		}
		PlayerPrefs.SetInt ("PowerUpgradeInstruction", 1);
		// Refreshes the static copy so pools started from now on use the after-upgrade timings.
		powerupgradeinstruction = PlayerPrefs.GetInt ("PowerUpgradeInstruction");

		CoinBagPowerPurchaseStatus = false;
		SpecialPowerUpPool.GetComponent<ObjectPooling> ().enabled = true;
		SpecialPowerUpPool.GetComponent<ObjectPooling> ().AddSkateboardPowerupInList ();
		Invoke ("RemovePowerUpgradeElements", 5f);

	}

	public void StartPowerPurchase() {
		// Saved before StopSpeed so PowerPurchaseFinished can restore it.
		templevelspeed = MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.CurrentSpeed;
		MoreMountains.InfiniteRunnerEngine.GameManager.Instance.SetStatus (MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.Tutorial);
		CoinBagRewardElements.transform.GetChild (2).GetComponentInChildren<Animator> ().Play ("CoinBagReward");
		CoinBagPowerPurchaseStatus = true;
		MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.StopSpeed();
		Debug.Log ("SWIPE UP TO JUMP INSTRUCTION INITIATED!!");
		MoreMountains.InfiniteRunnerEngine.PlayableCharacter.pcinstance.GetComponentInChildren<Animator> ().speed = 0.01f;
		if (MoreMountains.InfiniteRunnerEngine.PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem> () != null) {
			MoreMountains.InfiniteRunnerEngine.PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem> ().Stop ();
		}
	}

	public void RemovePowerUpgradeElements() {
		CoinBagRewardElements.SetActive (false);
	}

	public void ShowPowerUpgradeElements() {
		CoinBagRewardElements.SetActive (true);
		CoinBagRewardElements.gameObject.transform.SetParent (LevelTransform);
	}
}
