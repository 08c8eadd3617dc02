/*
 * Keeps achievement and power-up progress in a single persistent object and sends unlocks and
 * leaderboard posts to a GoogleLogin component on the scene object named "GoogleLoginManager". On
 * Start it loads saved flags from PlayerPrefs, then resends any achievement or score whose
 * "Failed" flag was saved as 1. The Check and PowerUpgrade methods compare Points, TotalCoins and
 * upgrade steps against fixed thresholds and call the private Unlock methods. Those methods do
 * nothing when the manager object is absent. The achievement flags and their Failed counterparts
 * are read from PlayerPrefs here but never written by this class.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameStats : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake that runs; later copies of this component destroy themselves, so this
	/// always points at the surviving object.
	/// </summary>
	public static GameStats instance;
	/// <summary>
	/// Tested for exact equality in CheckPointsStats; nothing in this class assigns it.
	/// </summary>
	public int Points;
	/// <summary>
	/// Only compared against 100000 in CheckCoinsStats; it is never assigned here.
	/// </summary>
	public int TotalCoins;

	[Space(5)][Header("SCORE")][Space(5)]
	public bool Run500;
	public bool Run1500;
	public bool Run2500;
	public bool Run5000;
	public bool Run10000;
	/// <summary>
	/// Failed flags make Start resend the matching unlock. They are never cleared here, so the
	/// resend repeats on every Start while the saved key is 1.
	/// </summary>
	public bool Run500Failed;
	public bool Run1500Failed;
	public bool Run2500Failed;
	public bool Run5000Failed;
	public bool Run10000Failed;

	[Space(5)][Header("COINS")][Space(5)]
	public bool Collect100000Coins;
	public bool Collect100000CoinsFailed;
	public bool SkateboardAcquired;
	public bool ShieldAcquired;
	public bool JetpackAcquired;
	public bool SpecsAcquired;
	public bool SkateboardAcquiredFailed;
	public bool ShieldAcquiredFailed;
	public bool JetpackAcquiredFailed;
	public bool SpecsAcquiredFailed;

	[Space(5)][Header("POWER FULLY UPGRADED")][Space(5)]
	public bool MultiplierFull;
	public bool MagnetFull;
	public bool SkateboardFull;
	public bool ShieldFull;
	public bool JetpackFull;
	public bool SpecsFull;
	public bool AllUpgradesFull;
	public bool AllUpgradesFullFailed;

	[Space(5)][Header("SCOREBOARD STATUS")][Space(5)]
	public bool ScorePostedOnLeaderboardFailed;

	[Space(5)][Header("POWER UNLOCKED")][Space(5)]
	public bool MultiplierAcquired = true;
	public bool MagnetAcquired = true;

	private void Awake()
	{
		// The first instance survives scene loads. Any later copy destroys its whole GameObject,
		// including other components on it.
		if(instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);    
		}
	}
	
	// Use this for initialization
	void Start()
	{
		// Initialize must run first, because both Push methods act on the flags it loads.
		Initialize();
		PushFailedAchievement();
		PushFailedLeaderboardScore();
	}

	public void Initialize()
	{
		// Each block only switches a field from false to true. A missing key or any value other
		// than 1 leaves the field unchanged; for example, "Run500" saved as 0 keeps Run500 false.
		if(PlayerPrefs.HasKey("MultiplierAcquired"))
		{
			if(PlayerPrefs.GetInt("MultiplierAcquired") == 1)
			{
				MultiplierAcquired = true;
			}
		}

		if(PlayerPrefs.HasKey("MagnetAcquired"))
		{
			if(PlayerPrefs.GetInt("MagnetAcquired") == 1)
			{
				MagnetAcquired = true;
			}
		}

		// Achievements.

		if(PlayerPrefs.HasKey("SkateboardAcquired"))
		{
			if(PlayerPrefs.GetInt("SkateboardAcquired") == 1)
			{
				SkateboardAcquired = true;
			}
		}
		if(PlayerPrefs.HasKey("ShieldAcquired"))
		{
			if(PlayerPrefs.GetInt("ShieldAcquired") == 1)
			{
				ShieldAcquired = true;
			}
		}
		if(PlayerPrefs.HasKey("JetpackAcquired"))
		{
			if(PlayerPrefs.GetInt("JetpackAcquired") == 1)
			{
				JetpackAcquired = true;
			}
		}
		if(PlayerPrefs.HasKey("SpecsAcquired"))
		{
			if(PlayerPrefs.GetInt("SpecsAcquired") == 1)
			{
				SpecsAcquired = true;
			}
		}
		if(PlayerPrefs.HasKey("AllUpgradesFull"))
		{
			if(PlayerPrefs.GetInt("AllUpgradesFull") == 1)
			{
				AllUpgradesFull = true;
			}
		}

		if(PlayerPrefs.HasKey("Run500"))
		{
			if(PlayerPrefs.GetInt("Run500") == 1)
			{
				Run500 = true;
			}
		}
		if(PlayerPrefs.HasKey("Run1500"))
		{
			if(PlayerPrefs.GetInt("Run1500") == 1)
			{
				Run1500 = true;
			}
		}
		if(PlayerPrefs.HasKey("Run2500"))
		{
			if(PlayerPrefs.GetInt("Run2500") == 1)
			{
				Run2500 = true;
			}
		}
		if(PlayerPrefs.HasKey("Run5000"))
		{
			if(PlayerPrefs.GetInt("Run5000") == 1)
			{
				Run5000 = true;
			}
		}
		if(PlayerPrefs.HasKey("Run10000"))
		{
			if(PlayerPrefs.GetInt("Run10000") == 1)
			{
				Run10000 = true;
			}
		}
		if(PlayerPrefs.HasKey("Collect100000Coins"))
		{
			if(PlayerPrefs.GetInt("Collect100000Coins") == 1)
			{
				Collect100000Coins = true;
			}
		}

		// Failed keys are loaded separately from the done keys, so a flag can be true in both sets
		// at once.
		if(PlayerPrefs.HasKey("Run500Failed"))
		{
			if(PlayerPrefs.GetInt("Run500Failed") == 1)
			{
				Run500Failed = true;
			}
		}
		if(PlayerPrefs.HasKey("Run1500Failed"))
		{
			if(PlayerPrefs.GetInt("Run1500Failed") == 1)
			{
				Run1500Failed = true;
			}
		}
		if(PlayerPrefs.HasKey("Run2500Failed"))
		{
			if(PlayerPrefs.GetInt("Run2500Failed") == 1)
			{
				Run2500Failed = true;
			}
		}
		if(PlayerPrefs.HasKey("Run5000Failed"))
		{
			if(PlayerPrefs.GetInt("Run5000Failed") == 1)
			{
				Run5000Failed = true;
			}
		}
		if(PlayerPrefs.HasKey("Run10000Failed"))
		{
			if(PlayerPrefs.GetInt("Run10000Failed") == 1)
			{
				Run10000Failed = true;
			}
		}
		if(PlayerPrefs.HasKey("Collect100000CoinsFailed"))
		{
			if(PlayerPrefs.GetInt("Collect100000CoinsFailed") == 1)
			{
				Collect100000CoinsFailed = true;
			}
		}
		if(PlayerPrefs.HasKey("SkateboardAcquiredFailed"))
		{
			if(PlayerPrefs.GetInt("SkateboardAcquiredFailed") == 1)
			{
				SkateboardAcquiredFailed = true;
			}
		}
		if(PlayerPrefs.HasKey("ShieldAcquiredFailed"))
		{
			if(PlayerPrefs.GetInt("ShieldAcquiredFailed") == 1)
			{
				ShieldAcquiredFailed = true;
			}
		}
		if(PlayerPrefs.HasKey("JetpackAcquiredFailed"))
		{
			if(PlayerPrefs.GetInt("JetpackAcquiredFailed") == 1)
			{
				JetpackAcquiredFailed = true;
			}
		}
		if(PlayerPrefs.HasKey("SpecsAcquiredFailed"))
		{
			if(PlayerPrefs.GetInt("SpecsAcquiredFailed") == 1)
			{
				SpecsAcquiredFailed = true;
			}
		}
		if(PlayerPrefs.HasKey("AllUpgradesFullFailed"))
		{
			if(PlayerPrefs.GetInt("AllUpgradesFullFailed") == 1)
			{
				AllUpgradesFullFailed = true;
			}
		}

		// LEADERBOARD BOARD

		if(PlayerPrefs.HasKey("ScorePostedOnLeaderboardFailed"))
		{
			if(PlayerPrefs.GetInt("ScorePostedOnLeaderboardFailed") == 1)
			{
				ScorePostedOnLeaderboardFailed = true;
			}
		}
	}

	public void PushFailedAchievement()
	{
		// Each set flag triggers its own unlock, independently of the others. If all eleven are
		// set, eleven unlock calls follow in this order.
		if(Run500Failed)
		{
			UnlockRun500Achievement();
		}
		if(Run1500Failed)
		{
			UnlockRun1500Achievement();
		}
		if(Run2500Failed)
		{
			UnlockRun2500Achievement();
		}
		if(Run5000Failed)
		{
			UnlockRun5000Achievement();
		}
		if(Run10000Failed)
		{
			UnlockRun10000Achievement();
		}
		if(Collect100000CoinsFailed)
		{
			UnlockCoins100000Achievement();
		}
		if(SkateboardAcquiredFailed)
		{
			UnlockSkateboardAchievement();
		}
		if(ShieldAcquiredFailed)
		{
			UnlockShieldAchievement();
		}
		if(JetpackAcquiredFailed)
		{
			UnlockJetpackAchievement();
		}
		if(SpecsAcquiredFailed)
		{
			UnlockSpecsAchievement();
		}
		if(AllUpgradesFullFailed)
		{
			UnlockAllPowerUpgradedAchievement();
		}
	}

	public void PushFailedLeaderboardScore()
	{
		if(ScorePostedOnLeaderboardFailed)
		{
			SubmitLeaderboardScore();
		}
	}

	public void CheckPointsStats()
	{
		// Only exact values match. If Points moves from 499 to 502 between calls, no case fires,
		// so callers must check at the exact threshold.
		switch(Points)
		{
		case 500:
			if(!Run500)
			{
				UnlockRun500Achievement();
			}
			break;
		case 1500:
			if(!Run1500)
			{
				UnlockRun1500Achievement();
			}
			break;
		case 2500:
			if(!Run2500)
			{
				UnlockRun2500Achievement();
			}
			break;
		case 5000:
			if(!Run5000)
			{
				UnlockRun5000Achievement();
			}
			break;
		case 10000:
			if(!Run10000)
			{
				UnlockRun10000Achievement();
			}
			break;
		}
	}

	public void CheckCoinsStats()
	{
		// Inclusive threshold: 100000 unlocks, 99999 does not.
		if(TotalCoins >= 100000 && !Collect100000Coins)
		{
			UnlockCoins100000Achievement();
		}
	}

	public void PowerUpgradeStats(int powerupindex)
	{
		// Indices 0 to 5 are handled and any other value does nothing. Step 1 marks the power as
		// acquired and step 3 marks it full. For indices 2 to 5, step 1 also unlocks an
		// achievement unless it is already recorded.
		switch(powerupindex)
		{
		case 0:
			if(UpgradePowerUps.powerupstep0 == 1)
			{
				MultiplierAcquired = true;
				// PlayerPrefs.SetInt only stages the value; it is written to disk by a later
				// PlayerPrefs.Save or when the application quits.
				PlayerPrefs.SetInt("MultiplierAcquired", 1);
			}
			if(UpgradePowerUps.powerupstep0 == 3)
			{
				MultiplierFull = true;
				PlayerPrefs.SetInt("MultiplierFull", 1);
			}
			break;
		case 1:
			if(UpgradePowerUps.powerupstep1 == 1)
			{
				MagnetAcquired = true;
				PlayerPrefs.SetInt("MagnetAcquired", 1);
			}
			if(UpgradePowerUps.powerupstep1 == 3)
			{
				MagnetFull = true;
				PlayerPrefs.SetInt("MagnetFull", 1);
			}
			break;
		case 2:
			if(UpgradePowerUps.powerupstep2 == 1)
			{
				// This guard reflects the value loaded at startup, because no code in this class
				// sets SkateboardAcquired.
				if(!SkateboardAcquired)
				{
					UnlockSkateboardAchievement();
				}
			}
			if(UpgradePowerUps.powerupstep2 == 3)
			{
				SkateboardFull = true;
				PlayerPrefs.SetInt("SkateboardFull", 1);
			}
			break;
		case 3:
			if(UpgradePowerUps.powerupstep3 == 1)
			{
				if(!ShieldAcquired)
				{
					UnlockShieldAchievement();
				}
			}
			if(UpgradePowerUps.powerupstep3 == 3)
			{
				ShieldFull = true;
				PlayerPrefs.SetInt("ShieldFull", 1);
			}
			break;
		case 4:
			if(UpgradePowerUps.powerupstep4 == 1)
			{
				if(!JetpackAcquired)
				{
					UnlockJetpackAchievement();
				}
			}
			if(UpgradePowerUps.powerupstep4 == 3)
			{
				JetpackFull = true;
				PlayerPrefs.SetInt("JetpackFull", 1);
			}
			break;
		case 5:
			if(UpgradePowerUps.powerupstep5 == 1)
			{
				if(!SpecsAcquired)
				{
					UnlockSpecsAchievement();
				}
			}
			if(UpgradePowerUps.powerupstep5 == 3)
			{
				SpecsFull = true;
				PlayerPrefs.SetInt("SpecsFull", 1);
			}
			break;
		}
	}

	public void CheckAllPowerUpUpgradedStats()
	{
		// GetInt returns 0 for missing keys, so every one of the six Full keys must have been
		// saved as 1. Upgrades completed in earlier sessions therefore count, and AllUpgradesFull
		// blocks the unlock once it has been loaded as true.
		if(PlayerPrefs.GetInt("MultiplierFull") == 1 && PlayerPrefs.GetInt("MagnetFull") == 1 && PlayerPrefs.GetInt("SkateboardFull") == 1 && PlayerPrefs.GetInt("ShieldFull") == 1 
		   && PlayerPrefs.GetInt("JetpackFull") == 1 && PlayerPrefs.GetInt("SpecsFull") == 1 && !AllUpgradesFull)
		{
			UnlockAllPowerUpgradedAchievement();
		}
	}

	public void ShowLeaderboard()
	{
		// Opens the leaderboard only when the manager object exists and the user is signed in. The
		// cast assumes Play Games is the active social platform.
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			if(Social.localUser.authenticated)
			{
				((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
			}
		}
	}

	public void SubmitLeaderboardScore()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			// No score is passed here; GoogleLogin.PostLeaderboardScore gets the value to post
			// itself.
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().PostLeaderboardScore();
		}
	}

	private void UnlockCoins100000Achievement()
	{
		// Each private Unlock method follows this pattern. It looks the manager up by name, passes
		// its own integer to GoogleLogin.UnlockAchievement, and logs the attempt. When the object
		// is missing it skips silently and sets no Failed flag.
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(11);
			Debug.Log("Unlocking Coins 100000 Collected Achievement!!");
		}
	}

	private void UnlockRun500Achievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(1);
			Debug.Log("Unlocking Run 500 Achievement!!");
		}
	}

	private void UnlockRun1500Achievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(2);
			Debug.Log("Unlocking Run 1500 Achievement!!");
		}
	}

	private void UnlockRun2500Achievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(3);
			Debug.Log("Unlocking Run 2500 Achievement!!");
		}
	}

	private void UnlockRun5000Achievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(4);
			Debug.Log("Unlocking Run 5000 Achievement!!");
		}
	}

	private void UnlockRun10000Achievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(5);
			Debug.Log("Unlocking Run 10000 Achievement!!");
		}
	}

	private void UnlockSkateboardAchievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(6);
			Debug.Log("Unlocking Skateboard Achievement!!");
		}
	}

	private void UnlockShieldAchievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(7);
			Debug.Log("Unlocking Shield Achievement!!");
		}
	}

	private void UnlockJetpackAchievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(8);
			Debug.Log("Unlocking Jetpack Achievement!!");
		}
	}

	private void UnlockSpecsAchievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(9);
			Debug.Log("Unlocking Specs Achievement!!");
		}
	}
		
	private void UnlockAllPowerUpgradedAchievement()
	{
		if(GameObject.Find("GoogleLoginManager") != null)
		{
			GameObject.Find("GoogleLoginManager").GetComponent<GoogleLogin>().UnlockAchievement(10);
			Debug.Log("Unlocking All PowerUpgraded Achievement!!");
		}
	}
}
