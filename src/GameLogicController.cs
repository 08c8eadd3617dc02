/*
 * Runs the in-game coin count and the two power-up slots of a runner level. Coin pickups add to a
 * static run tally, which is shown in the UI and passed to GameStats on top of the saved lifetime
 * total. The active slot (shield, skateboard, jetpack, specs) and the main slot (magnet,
 * multiplier) each hold an enum value and at most one timer coroutine, and that coroutine calls
 * the slot's Deactivate method when it expires. Each Collect method sets its slot, starts a timer
 * only if none is running, and schedules the slot's sound 0.2 s later. Deactivate resets graphics
 * and animator, stops the timer and cancels or stops sounds, while EnemyHit either spends the
 * skateboard or kills the character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine.SceneManagement;

public class GameLogicController : MonoBehaviour {


    /// <summary>
    /// Set in Awake by the first controller only, and later ones leave it unchanged. Other code
    /// reaches this object through this field or through Instance.
    /// </summary>
    public static GameLogicController instance;
    [HideInInspector]
    public ActivePowerUp activepowerup;
    [HideInInspector]
    public MainPowerUp mainpowerup;
    /// <summary>
    /// Each Collect call overwrites this, but a timer that is already running keeps the duration it
    /// started with. Picking up a second active power during a run therefore does not extend the
    /// running timer.
    /// </summary>
    float PowerUpTime;
    float MainPowerUpTime;
    private Text CoinText;
    private Text EnemyText;
    private Text StoneText;
    private Text SpikeText;
    private Text PowerupText;
    int Enemy;
    int Stone;
    int Spike;
    int Powerup;
    int Life;
    int Shield;
    int Magnet;
    int SlowMo;
    /// <summary>
    /// Handle of the running active-slot timer, where null means none is running. DeactivatePower
    /// sets it back to null, which lets the next Collect call start a fresh timer.
    /// </summary>
    IEnumerator PowerUpCoroutine;
    IEnumerator MainPowerUpCoroutine;
    PlayableCharacter playablecharacter;
    public Text TotalCoinsText;
    public bool IsMagnetPowerActive;
    public float MagnetRange = 8f;
    public float MagnetPullSpeed = 30f;
    /// <summary>
    /// Set by CollectMultiplier and cleared by DeactivateMainPower, and CollectCoin reads it to
    /// choose the amount each coin adds.
    /// </summary>
    bool IsCoinMultiplying;

    /// <summary>
    /// Coins of the current run, reset to 0 in Start. Being static, it can be read without a
    /// reference to this object.
    /// </summary>
    public static int Coin;
    GameObject player;
    CollisionEvents playercollisionevent;

    PlaySoundEffects playsoundeffects;

    /// <summary>
    /// Saved lifetime total loaded in Start. GameStats.TotalCoins is always recomputed as this
    /// value plus Coin rather than incremented.
    /// </summary>
    public static int finaltotalcoins;
  



    public static GameLogicController Instance
    {
        get {
            return instance;
        }
    }
    /// <summary>
    /// Only the first instance registers itself; a later instance stays active but is not reachable
    /// through Instance.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
   
    /// <summary>
    /// The objects named CoinText and OtherSounds must exist in the scene, since GetComponent is
    /// called directly on the result of GameObject.Find. Start also resets the run tally and both
    /// power flags and plays the camera's ZoomIntoPlayer animation.
    /// </summary>
    void Start () {
        CoinText = GameObject.Find("CoinText").GetComponent<Text>();
        playsoundeffects = GameObject.Find("OtherSounds").GetComponent<PlaySoundEffects>();

        

        Camera.main.GetComponent<Animator>().Play("ZoomIntoPlayer");
      
        Coin = 0;
        activepowerup = ActivePowerUp.None;
        IsMagnetPowerActive = false;
        IsCoinMultiplying = false;
        // PlayerPrefs.GetInt returns 0 when the key has never been saved.
        finaltotalcoins = PlayerPrefs.GetInt("finaltotalcoins");


    }
	
	
	
    /// <summary>
    /// Adds one coin normally, or with the multiplier active an amount set by the upgrade level: 2
    /// at levels 0 and 1, 3 at level 2, 5 at level 3. For example, with a saved total of 200, Coin
    /// at 9 and level 3, Coin becomes 14 and TotalCoins becomes 214. The pickup sound, the label
    /// and the stats check follow in every case.
    /// </summary>
    public void CollectCoin()
    {
        // The character's CollisionEvents is fetched on the first coin and cached, because the
        // multiplier effect animator hangs off its MainPowerUpEffect[0].
        if(playercollisionevent == null)
        {
            playercollisionevent = PlayableCharacter.pcinstance.GetComponent<CollisionEvents>();
        }
	    	if(IsCoinMultiplying == true)
		    	{    
                            if(UpgradePowerUps.powerupstep0 == 0)
			    {
					Coin +=2;
                                        // Playing from normalized time 0 restarts the effect on
                                        // every coin, so quick pickups replay it from the start
                                        // instead of letting it run on.
                                        playercollisionevent.MainPowerUpEffect[0].GetComponentInChildren<Animator>().Play("Multiplier2xEffct", 0,0.0f);
			    }
			    else if(UpgradePowerUps.powerupstep0 == 1)
			    {
					Coin +=2;	
                                        playercollisionevent.MainPowerUpEffect[0].GetComponentInChildren<Animator>().Play("Multiplier2xEffct", 0,0.0f);
			    }
			    else if(UpgradePowerUps.powerupstep0 == 2)
			    {
					Coin += 3;
					playercollisionevent.MainPowerUpEffect[0].GetComponentInChildren<Animator>().Play("Multiplier3xEffct", 0,0.0f);
			    }
			    else if(UpgradePowerUps.powerupstep0 == 3)
			    {
					Coin += 5;
					playercollisionevent.MainPowerUpEffect[0].GetComponentInChildren<Animator>().Play("Multiplier5xEffct", 0,0.0f);
			    }    
		    }
    		else if(IsCoinMultiplying == false)
		    {
	    	    		Coin++;    
		    }
        playsoundeffects.PlaySFX(14,false);
        CoinText.text = Coin.ToString();
        GameStats.instance.TotalCoins = finaltotalcoins + Coin;
       GameStats.instance.CheckCoinsStats();

    }

    /// <summary>
    /// While the tutorial flag is 0, the bag adds 1500 to the saved total at once and starts the
    /// purchase step, leaving Coin unchanged. At 1 it adds 50 to the run tally with the pickup
    /// sound. For any other value it only refreshes the label and stats.
    /// </summary>
    public void CollectCoinbag()
    {
        if(PowerUpgradeTutorial.powerupgradeinstruction == 0)
        {
             // Reads the stored value rather than the cached field and saves it straight back, so
             // a saved 300 becomes 1800 and the TotalCoins line below already includes it.
             finaltotalcoins = PlayerPrefs.GetInt("finaltotalcoins") + 1500;
            PlayerPrefs.SetInt("finaltotalcoins", finaltotalcoins);
            PowerUpgradeTutorial.instance.StartPowerPurchase();

        }
        else if(PowerUpgradeTutorial.powerupgradeinstruction == 1)
        {
            

            Coin += 50;
        playsoundeffects.PlaySFX(14,false);
        }

        
        CoinText.text = Coin.ToString();
        GameStats.instance.TotalCoins = finaltotalcoins + Coin;
       GameStats.instance.CheckCoinsStats();

    }

    /// <summary>
    /// A skateboard absorbs the hit: it plays smoke and sound and ends the active power, and the
    /// enemy's collider stays on and the character lives. In any other state, both power slots and
    /// their particles are cleared, the enemy plays its capture animation and the character is
    /// killed. A null enemy does nothing.
    /// </summary>
    public void EnemyHit(GameObject enemy)
    {
        if (enemy != null)
        {
            switch (activepowerup)
            {
                
                case ActivePowerUp.Skateboard:
                // GameObject.Find returns null when no active object has that name, so the smoke
                // effect is optional.
                GameObject smokefx = GameObject.Find("CFXSmokePuffs");
                if (smokefx != null)
                {
                     smokefx.GetComponent<ParticleSystem>().Play();
                }
                 
                 playsoundeffects.PlaySFX(15,false);
                 DeactivatePower();
                 PlayableCharacter.pcinstance.GetComponent<CollisionEvents>().DisablePowerParticle();
                 break;

                default:
                  // The enemy's collider is turned off first, so this enemy no longer takes part
                  // in collisions while its animation plays.
                  enemy.GetComponent<Collider2D>().enabled = false;
                  enemyaction(enemy.gameObject);
                  DeactivatePower();
                  DeactivateMainPower();
                  PlayableCharacter.pcinstance.GetComponent<CollisionEvents>().DisablePowerParticle();
                  PlayableCharacter.pcinstance.GetComponent<CollisionEvents>().DisableMainPowerParticle();
                 
                 playsoundeffects.PlaySFX(15,false);
                 StartCoroutine(killplayer());
                 
                    break;
            }

        }
    }

    /// <summary>
    /// Plays the capture animation that matches the enemy's tag. The outer test lists the same
    /// eight tags as the switch, and other tags do nothing. The child indices (2 for RoadBlocker, 1
    /// for Pothole, child 1 of child 0 for CartMan) depend on each prefab's hierarchy.
    /// </summary>
    public void enemyaction(GameObject other)
    {
        if(other.gameObject.tag =="KidnapperBalloon" || other.gameObject.tag == "KidnapperLollipop" ||other.gameObject.tag =="CartMan" ||other.gameObject.tag == "Monkey" ||other.gameObject.tag =="Pothole" || other.gameObject.tag == "RoadBlocker"|| other.gameObject.tag == "MadDog"|| other.gameObject.tag == "Pit")
        {

                 switch (other.gameObject.tag)

                {
                    case "KidnapperBalloon":
                    other.gameObject.GetComponentInChildren<Animator>().CrossFade("KidnapperGrab", 0.02f);
                    break;

                    case "KidnapperLollipop":
                    other.gameObject.GetComponentInChildren<Animator>().CrossFade("KidnapperGraBAndRun", 0.02f);
                    break;
                
                    case "Monkey":
                    other.gameObject.GetComponentInChildren<Animator>().CrossFade("MonkeySnatch", 0.02f);
                    break;

                    case "MadDog":
                    other.gameObject.GetComponentInChildren<Animator>().CrossFade("DogBite", 0.02f);
                    break;

                    case "RoadBlocker":
                    other.gameObject.transform.GetChild(2).GetComponentInChildren<Animator>().CrossFade("chintu_falling", 0.02f);
                    break;

                    case "Pothole":
                    other.gameObject.transform.GetChild(1).GetComponentInChildren<Animator>().CrossFade("chintu_falling", 0.02f);
                    break;

                    case "CartMan":
                    other.gameObject.transform.GetChild(0).GetChild(1).GetComponentInChildren<Animator>().Play("Chintu_OverCart"); 
                    break;

                    case "Pit":
                    // The Pit's first child is set to a fixed uniform scale before its animation
                    // plays.
                    Vector3 chintupickmanscale = new Vector3(2.636626f,2.636626f,2.636626f);
                    other.gameObject.transform.GetChild(0).transform.localScale = chintupickmanscale;
                    other.gameObject.GetComponentInChildren<Animator>().Play("chintu_fallingaunty"); 
                    break;

                }



        }
    }

    /// <summary>
    /// KillCharacter runs in the first step of the coroutine, which StartCoroutine executes at
    /// once. The single yield just ends it one frame later.
    /// </summary>
    IEnumerator killplayer()
    {
        LevelManager.Instance.KillCharacter(PlayableCharacter.pcinstance);
        
            yield return null;

    }
    void Update () {
		// The Player object is looked up by tag each frame until one is found.
		if(player == null)
		{
			 player = GameObject.FindGameObjectWithTag("Player");
		}

		// While the magnet runs, uncollected coins within reach move toward the character until
		// they touch it.
		if(IsMagnetPowerActive && PlayableCharacter.pcinstance != null)
		{
			Vector3 target = PlayableCharacter.pcinstance.transform.position;
			foreach(GameObject coin in GameObject.FindGameObjectsWithTag("Coin"))
			{
				// Both the tag and the exact name Coin must match. At MagnetPullSpeed 30 and a
				// 0.02 s frame a coin moves at most 0.6 units, and MoveTowards never overshoots
				// the target.
				if(coin.name == "Coin" && Vector3.Distance(coin.transform.position, target) <= MagnetRange)
				{
					coin.transform.position = Vector3.MoveTowards(coin.transform.position, target, MagnetPullSpeed * Time.deltaTime);
				}
			}
		}
		
	}

    /// <summary>
    /// A second magnet while the main timer runs only resets the flags, and the old timer keeps its
    /// end time. Collecting a magnet during a multiplier switches mainpowerup but leaves
    /// IsCoinMultiplying true until DeactivateMainPower.
    /// </summary>
    public void CollectMagnet(float timer)
    {
        mainpowerup = MainPowerUp.Magnet;
        IsMagnetPowerActive = true;
        MainPowerUpTime = timer;

        if (MainPowerUpCoroutine == null)
        {
            MainPowerUpCoroutine = MainPowerEffectTimer(MainPowerUpTime);
            StartCoroutine(MainPowerUpCoroutine);
        }
        playsoundeffects.PlaySFX(13, false);
        // The looping power-up sound starts 0.2 s after the pickup sound 13. StopPowerSFX cancels
        // or stops it when the power ends.
        Invoke("PlayMainPowerUpSound", 0.2f);
    
    }

    public void CollectMultiplier(float timer)
    {
        mainpowerup = MainPowerUp.Multiplier;
        IsCoinMultiplying = true;
        
        MainPowerUpTime = timer;

        if (MainPowerUpCoroutine == null)
        {
            // The multiplier timer always runs 10 seconds. The timer argument is only stored in
            // MainPowerUpTime.
            MainPowerUpCoroutine = MainPowerEffectTimer(10);
            StartCoroutine(MainPowerUpCoroutine);
        }
        playsoundeffects.PlaySFX(13, false);
        Invoke("PlayMainPowerUpSound", 0.2f);
        
    }

    public void CollectShield(float timer)
    {
        activepowerup = ActivePowerUp.Shield;
        // Sets the invincibility flag on CharacterReborn, which DeactivatePower clears when the
        // active power ends.
        PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible = true;
        
        PowerUpTime = timer;

        if (PowerUpCoroutine == null)
        {
            PowerUpCoroutine = PowerEffectTimer(PowerUpTime);
            StartCoroutine(PowerUpCoroutine);
        }
         playsoundeffects.PlaySFX(13, false);
        Invoke("PlayPowerUpSound", 0.2f);
    }

     public void CollectSkateboard(float timer)
    {
        activepowerup = ActivePowerUp.Skateboard;
        PowerUpTime = timer;

        if (PowerUpCoroutine == null)
        {
            
            PowerUpCoroutine = PowerEffectTimer(PowerUpTime);
            StartCoroutine(PowerUpCoroutine);
        }
        playsoundeffects.PlaySFX(13, false);
        Invoke("PlayPowerUpSound", 0.2f);
    }

    public void CollectJetpack(float timer)
    {
        activepowerup = ActivePowerUp.Jetpack;
        // Flight starts at once. The sky collectables pool is started with 0.1 and ground
        // collectables stop spawning, and DeactivatePower reverses both when the jetpack ends.
        PlayableCharacter.pcinstance.GetComponent<Jumper>().FlyStart();
        PowerUpTime = timer;

        if (PowerUpCoroutine == null)
        {
            PowerUpCoroutine = PowerEffectTimer(PowerUpTime);
            StartCoroutine(PowerUpCoroutine);
        }
        playsoundeffects.PlaySFX(13, false);
        Invoke("PlayPowerUpSound", 0.2f);
        GameObject skycollectables = GameObject.Find("SkyCollectables_ObjectPool");
        if (skycollectables != null)
        {
            skycollectables.GetComponent<SkyCollectablesPooling>().SkyCollectablesTimer(0.1f);
        }

        GameObject collectables = GameObject.Find("Collectables_ObjectPool");
        if (collectables != null)
        {
            collectables.GetComponent<ObjectPooling>().StopCollectablesSpawn();
        }
    }

    public void CollectSpecs(float timer)
    {
        activepowerup = ActivePowerUp.Specs;
        PowerUpTime = timer;

        if (PowerUpCoroutine == null)
        {
            // The specs timer always runs 10 seconds, whatever timer was passed in.
            PowerUpCoroutine = PowerEffectTimer(10);
            StartCoroutine(PowerUpCoroutine);
        }

        GameObject enemies = GameObject.Find("Enemy_ObjectPool");
        if (enemies != null)
        {
            // The enemy pool is asked to check its alert status once, when the specs are picked
            // up.
            enemies.GetComponent<EnemyPooling>().CheckEnemyAlertStatus();
        }

        playsoundeffects.PlaySFX(13, false);
        Invoke("PlayPowerUpSound", 0.2f);
    }
    /// <summary>
    /// The graphics and animator update run at once when the coroutine starts. After the wait,
    /// DeactivatePower stops this coroutine and nulls the handle so a new one can start.
    /// </summary>
    IEnumerator PowerEffectTimer(float poweruptime)
    {
        PlayableCharacter.pcinstance.GetComponent<SwitchPowerUpGraphics>().checkpowerupgraphics();

        PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().UpdateAnimator();

        yield return new WaitForSeconds(poweruptime);

        
        DeactivatePower();

    }

    /// <summary>
    /// Mirrors PowerEffectTimer for the main slot and ends through DeactivateMainPower.
    /// </summary>
    IEnumerator MainPowerEffectTimer(float mainpoweruptime)
    {
        PlayableCharacter.pcinstance.GetComponent<SwitchPowerUpGraphics>().checkmainpowerupgraphics();

        PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().UpdateAnimator();

        yield return new WaitForSeconds(mainpoweruptime);

        DeactivateMainPower();

    }

    /// <summary>
    /// Plays only when MusicStat is 0. The magnet plays sound 7 looping, and the multiplier plays
    /// one-shot sound 1, 2 or 3 for upgrade levels 1 to 3, with nothing at level 0. The slot is
    /// read when the Invoke fires, not when the power was collected.
    /// </summary>
    private void PlayMainPowerUpSound()
    {
     if(PlayerPrefs.GetInt("MusicStat") == 0)
       {
    switch (mainpowerup)
        {   
            case MainPowerUp.Magnet:
             playsoundeffects.PlaySFX(7,true);  
            break;

            case MainPowerUp.Multiplier:
             if(UpgradePowerUps.powerupstep0 == 1)
             {
                 playsoundeffects.PlaySFX(1,false);  
             }
             else if(UpgradePowerUps.powerupstep0 == 2)
             {
                 playsoundeffects.PlaySFX(2,false);  

             }
              else if(UpgradePowerUps.powerupstep0 == 3)
             {
                 playsoundeffects.PlaySFX(3,false);  

             }
             
            break;
        }
       }

    }

    

    /// <summary>
    /// The skateboard (11) and jetpack (6) sounds loop, which is why StopPowerSFX stops looping
    /// audio. The shield (10) and specs (5) sounds are one-shots.
    /// </summary>
    private void PlayPowerUpSound()
    {
       if(PlayerPrefs.GetInt("MusicStat") == 0)
       {
        switch (activepowerup)
        {
            case ActivePowerUp.Shield:
             playsoundeffects.PlaySFX(10,false); 
            break;

            case ActivePowerUp.Skateboard:
             playsoundeffects.PlaySFX(11,true);  
            break;

            case ActivePowerUp.Jetpack:
             playsoundeffects.PlaySFX(6,true);  
            break;

            case ActivePowerUp.Specs:
             playsoundeffects.PlaySFX(5,false); 
            break;
        }
       }

    }


    
    /// <summary>
    /// Only when MusicStat is 0, the volume is set to 0 while Paused and to 1 during
    /// GameInProgress. Any other status leaves the volume unchanged.
    /// </summary>
    public void ToggleSfxOnGameStatus()
    {
       if(PlayerPrefs.GetInt("MusicStat") == 0) 
       {
         if(GameManager.Instance.Status == GameManager.GameStatus.Paused)
          {
            playsoundeffects.SetVolume(0);    
          }
          else if(GameManager.Instance.Status == GameManager.GameStatus.GameInProgress)
          {
            playsoundeffects.SetVolume(1);
          }
       }
    }
     /// <summary>
     /// This can be called with no main power running, because the coroutine step is skipped when
     /// the handle is null. It runs from the timer's end and from EnemyHit.
     /// </summary>
     public void DeactivateMainPower()
   {
       mainpowerup = MainPowerUp.None;
       IsMagnetPowerActive = false;
       IsCoinMultiplying = false;
        
       if(MainPowerUpCoroutine != null)
       {
            StopCoroutine(MainPowerUpCoroutine);
            MainPowerUpCoroutine = null;
       }
       
        
       PlayableCharacter.pcinstance.GetComponent<SwitchPowerUpGraphics>().switchoffmainpowerupgraphics();

       PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().UpdateAnimator();
        
        StopPowerSFX();
    }


     public void DeactivatePower()
    {
        activepowerup = ActivePowerUp.None;
        PlayableCharacter.pcinstance.GetComponent<SwitchPowerUpGraphics>().switchoffpowerupgraphics();
        PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().UpdateAnimator();
        PlayableCharacter.pcinstance.GetComponent<CollisionEvents>().PowerUpPanel.GetComponent<Animator>().Play("NoPowerUp", 0, 0.0f);
        
        // The jetpack landing sequence runs only while the character is flying or starting or
        // ending flight. It makes the character blink, stops the sky pool, lowers the jetpack and
        // stops flight.
        if(Jumper.State == PlayerState.FLYING || Jumper.State == PlayerState.STARTENDFLYING)
        {
            PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().Characterblinking();
            GameObject skycollectables = GameObject.Find("SkyCollectables_ObjectPool");
            if (skycollectables != null)
            {
                skycollectables.GetComponent<SkyCollectablesPooling>().StopSkyCollectables();
            }
            PlayableCharacter.pcinstance.GetComponent<Jumper>().JetpackDown();
            PlayableCharacter.pcinstance.GetComponent<Jumper>().FlyStop();
            
        }

        GameObject collectables = GameObject.Find("Collectables_ObjectPool");
        if (collectables != null)
        {
            // Ground collectable spawning restarts after 0.5 s whenever the active power ends,
            // whichever power it was.
            collectables.GetComponent<ObjectPooling>().StartCollectablesSpawn(0.5f);
        }

        if (PowerUpCoroutine != null)
        {
            StopCoroutine(PowerUpCoroutine);
             PowerUpCoroutine = null;
        }

        if (PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible == true)
        {
            PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible = false;
        }
       
       
            StopPowerSFX();
    }

    /// <summary>
    /// Both pending sound invokes are cancelled, whichever slot ended.
    /// </summary>
    void StopPowerSFX()
    {
        CancelInvoke("PlayPowerUpSound");
        CancelInvoke("PlayMainPowerUpSound");
        // A looping power-up sound that has already started is stopped too.
        AudioSource powersound = playsoundeffects.GetComponent<AudioSource>();
        // A looping clip means a power sound is still running, so it is stopped. A one-shot is
        // left to finish.
        if (powersound.loop)
        {
            powersound.Stop();
        }
    }


    /// <summary>
    /// Of these values, this class assigns only None, Shield, Jetpack, Skateboard and Specs.
    /// </summary>
    [HideInInspector]
    public enum ActivePowerUp { None, SlowMo, Shield,Jetpack, Skateboard, Specs, Any }

    /// <summary>
    /// The main slot, which runs alongside ActivePowerUp and is timed by its own coroutine.
    /// </summary>
    [HideInInspector]
    public enum MainPowerUp { None, Magnet, Multiplier }

}
