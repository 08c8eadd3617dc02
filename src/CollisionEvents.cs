/*
 * Handles the player's 2D trigger contacts and picks a branch by the other object's tag. Coins and
 * coin bags are counted and animated. Power-ups play a collect animation, work out a duration,
 * retime and restart the on-screen timer panel, tell GameLogicController, and switch on effect
 * sprites that an Invoke later switches off. Obstacles call EnemyHit and record an index under
 * "ObstacleVideoIndex", unless the character is invincible or a Shield is active. Update must have
 * found PowerUpPanel before a Multiplier, Skateboard, Shield, Jetpack or Specs contact, because
 * those branches use it without a null check.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using System;

public class CollisionEvents : MonoBehaviour
{
    /// <summary>
    /// Effect roots used by index: 0, 1 and 2 for Shield upgrade steps 1, 2 and 3, and 3 for
    /// Skateboard.
    /// </summary>
    public GameObject[] PowerUpEffect;
    /// <summary>
    /// Only element 0 is read, by the Multiplier branch.
    /// </summary>
    public GameObject[] MainPowerUpEffect;
    [HideInInspector]
    public GameObject PowerUpPanel;
    ParticleSystem PlayerKilledEffect;
    /// <summary>
    /// Base power-up length in seconds. The stored upgrade value is added to it.
    /// </summary>
    float initialpoweruptime = 6;
    float poweruptimer = 0;
    /// <summary>
    /// Holds the renderers that were last switched on, so that the delayed DisablePowerParticle
    /// turns off that same set.
    /// </summary>
    SpriteRenderer[] otherpowerSpriteRend;
    /// <summary>
    /// Multiplier's counterpart to otherpowerSpriteRend, read by DisableMainPowerParticle.
    /// </summary>
    SpriteRenderer[] mainpowerSpriteRend;

    void Start ()
    {
        initialpoweruptime = 6;
        otherpowerSpriteRend = null;
        mainpowerSpriteRend = null;
    }

    public void Update() {
        // The scene lookup repeats every frame until an object named "PowerUpPanel" exists, and
        // stops once the field is set.
        if(PowerUpPanel == null) {
            PowerUpPanel = GameObject.Find("PowerUpPanel");
        }
    }

    public void OnTriggerEnter2D ( Collider2D other )
	{
        // A tag that no case lists does nothing.
        switch (other.gameObject.tag)
		    {
			    case "Coin":
                    GameLogicController.instance.CollectCoin();
                    // The coin is renamed when it is collected.
                    other.gameObject.name = "CollectableCoin";
                    // Checks the state on animator layer 0. A coin in neither idle state is still
                    // counted but plays no collect animation.
                    if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CoinIdle01")) { 
                        other.gameObject.GetComponent<Animator>().Play("CoinCollected01");
                    }
                    if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CoinIdle02")) {
                        other.gameObject.GetComponent<Animator>().Play("CoinCollected02");
                    }
				    break;
                case "CoinBag":
                    GameLogicController.instance.CollectCoinbag();
                    other.gameObject.GetComponent<Animator>().Play("CoinBagCollect");
                    break;
                case "Multiplier":
                    other.gameObject.GetComponent<Animator>().Play("MultiplierCollect");
                    // The duration is fixed at 10 seconds and ignores upgrades, so the speed is
                    // 2.4. Only the speed is changed here; no panel clip is restarted.
                    PowerUpPanel.GetComponent<Animator>().speed = getpoweruppanelSpeed(10);
                    GameLogicController.instance.CollectMultiplier(10);
                    mainpowerSpriteRend = MainPowerUpEffect[0].GetComponentsInChildren<SpriteRenderer>();
                    foreach (SpriteRenderer item in mainpowerSpriteRend)
                    {
                        // Only renderers that are currently off are switched on.
                        if (!item.enabled)
                        {
                            item.enabled = true;
                        }
                    }
                    // Invoke finds the method by its string name, so renaming
                    // DisableMainPowerParticle would quietly stop the effect from being switched
                    // off.
                    Invoke("DisableMainPowerParticle", 10);
                    break;
                case "Magnet":
                    other.gameObject.GetComponent<Animator>().Play("MagnetCollect");
                    // "poweruptime" + 1 builds the key "poweruptime1". Stored values of 0, 4, 8 or
                    // 12 give 6, 10, 14 or 18, the durations getpoweruppanelSpeed maps.
                    poweruptimer = initialpoweruptime + PlayerPrefs.GetFloat("poweruptime" + 1);
                    GameLogicController.instance.CollectMagnet(poweruptimer);
                    break;
                case "Skateboard":
                    other.gameObject.GetComponent<Animator>().Play("ShieldCollect");
                        // Turns off the pickup's trail, if it has one, once it is collected.
                        if (other.gameObject.GetComponentInChildren<TrailRenderer>() != null)
                    {
                        other.gameObject.GetComponentInChildren<TrailRenderer>().enabled = false;
                    }
                    // Reads key "poweruptime2". For example, a stored 4 gives 10 seconds and a
                    // panel speed of 2.4.
                    poweruptimer = initialpoweruptime + PlayerPrefs.GetFloat("poweruptime" + 2);
                    PowerUpPanel.GetComponent<Animator>().speed = getpoweruppanelSpeed(poweruptimer);
                    // Layer 0 at normalized time 0 restarts the timer clip from its start, even if
                    // that clip is already playing.
                    PowerUpPanel.GetComponent<Animator>().Play("SkateboardTimer", 0, 0f);
                    GameLogicController.instance.CollectSkateboard(poweruptimer);

                    otherpowerSpriteRend = PowerUpEffect[3].GetComponentsInChildren<SpriteRenderer>();
                    foreach (SpriteRenderer item in otherpowerSpriteRend)
                    {
                        if (!item.enabled)
                        {
                            item.enabled = true;
                        }
                    }
                    // Earlier pending calls are not cancelled. Each one fires at its own time and
                    // acts on whatever set otherpowerSpriteRend holds at that moment.
                    Invoke("DisablePowerParticle", poweruptimer);
                    break;
                case "Shield":
                    other.gameObject.GetComponent<Animator>().Play("ShieldCollect");
                    if (other.gameObject.GetComponentInChildren<TrailRenderer>() != null)
                    {
                        other.gameObject.GetComponentInChildren<TrailRenderer>().enabled = false;
                    }
                    poweruptimer = initialpoweruptime + PlayerPrefs.GetFloat("poweruptime" + 3);
                    PowerUpPanel.GetComponent<Animator>().speed = getpoweruppanelSpeed(poweruptimer);
                    PowerUpPanel.GetComponent<Animator>().Play("ShieldTimer", 0, 0f);
                    GameLogicController.instance.CollectShield(poweruptimer);
                    // The upgrade step picks which effect root to light: step 1 uses index 0, step
                    // 2 uses 1 and step 3 uses 2.
                    if (UpgradePowerUps.powerupstep3 == 1) // lvl 3 unlocked
                    {
                        otherpowerSpriteRend = PowerUpEffect[0].GetComponentsInChildren<SpriteRenderer>();
                        foreach (SpriteRenderer item in otherpowerSpriteRend)
                        {
                            if (!item.enabled) {
                                item.enabled = true; 
                            }
                        }
                    }
                    else if (UpgradePowerUps.powerupstep3 == 2)// lvl 4 unlocked
                    {
                        otherpowerSpriteRend = PowerUpEffect[1].GetComponentsInChildren<SpriteRenderer>();
                        foreach (SpriteRenderer item in otherpowerSpriteRend)
                        {
                            if (!item.enabled)
                            {
                                item.enabled = true;
                            }
                        }
                    }
                    else if (UpgradePowerUps.powerupstep3 == 3)// lvl 5 unlocked
                    {
                        otherpowerSpriteRend = PowerUpEffect[2].GetComponentsInChildren<SpriteRenderer>();
                        foreach (SpriteRenderer item in otherpowerSpriteRend)
                        {
                            if (!item.enabled)
                            {
                                item.enabled = true;
                            }
                        }
                    }
                    // If powerupstep3 is outside 1 to 3, no sprites are switched on here. This
                    // call then switches off whichever set the field held before.
                    Invoke("DisablePowerParticle", poweruptimer);
                    break;
                case "Jetpack":
                    other.gameObject.GetComponent<Animator>().Play("JetpackCollect");
                        if (other.gameObject.GetComponentInChildren<TrailRenderer>() != null)
                    {
                        other.gameObject.GetComponentInChildren<TrailRenderer>().enabled = false;
                    }
                    // Reads key "poweruptime4". Jetpack switches on no effect sprites, so it
                    // schedules no disable.
                    poweruptimer = initialpoweruptime + PlayerPrefs.GetFloat("poweruptime" + 4);
                    PowerUpPanel.GetComponent<Animator>().speed = getpoweruppanelSpeed(poweruptimer);
                    PowerUpPanel.GetComponent<Animator>().Play("JetpackTimer", 0, 0f);
                    GameLogicController.instance.CollectJetpack(poweruptimer);
                    break;
                case "Specs":
                    other.gameObject.GetComponent<Animator>().Play("SpecsCollect");
                    if (other.gameObject.GetComponentInChildren<TrailRenderer>() != null)
                    {
                        other.gameObject.GetComponentInChildren<TrailRenderer>().enabled = false;
                    }
                    // Specs uses a fixed 10 seconds, like Multiplier, but it also restarts its own
                    // timer clip.
                    PowerUpPanel.GetComponent<Animator>().speed = getpoweruppanelSpeed(10);
                    PowerUpPanel.GetComponent<Animator>().Play("SpecsTimer", 0, 0f);
                    GameLogicController.instance.CollectSpecs(10);
                    break;
                case "AuntyTrash":
                    // The thrower's Animator sits on the second child of the first child. If that
                    // hierarchy is missing, this index lookup throws.
                    other.gameObject.transform.GetChild(0).GetChild(1).GetComponent<Animator>().Play("AuntyGarbageThrow");
                    GameObject trashGO = GameObject.Find("trash");
                    trashGO.GetComponent<Animator>().Play("TrashAnim");
                    break;
                case "Pit":
                    // Every obstacle case repeats this same guard. Only the index differs: Pit 0,
                    // CartMan 1, MadDog 2, KidnapperBalloon 3, KidnapperLollipop 4, Monkey 5,
                    // Pothole 6, RoadBlocker 7.
                    if (!PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Shield)
                    {
                        GameLogicController.instance.EnemyHit(other.gameObject);
                        // The index is written only on a hit that counts, so the key keeps the
                        // last obstacle that actually hit the player.
                        PlayerPrefs.SetInt("ObstacleVideoIndex", 0);
                    }
                break;
                case "CartMan":
                    if (!PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Shield)
                    {
                        GameLogicController.instance.EnemyHit(other.gameObject);
                        PlayerPrefs.SetInt("ObstacleVideoIndex", 1);
                    }
                break;
                case "MadDog":
                    if (!PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Shield)
                    {
                        GameLogicController.instance.EnemyHit(other.gameObject);
                        PlayerPrefs.SetInt("ObstacleVideoIndex", 2);
                    }
                break;
                case "KidnapperBalloon":
                    if (!PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Shield)
                    {
                        GameLogicController.instance.EnemyHit(other.gameObject);
                        PlayerPrefs.SetInt("ObstacleVideoIndex", 3);
                        Debug.Log("KidnapperBalloon Index = " + PlayerPrefs.GetInt("ObstacleVideoIndex"));
                    }
                break;
                case "KidnapperLollipop":
                if (!PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Shield)
                    {
                        GameLogicController.instance.EnemyHit(other.gameObject);
                        PlayerPrefs.SetInt("ObstacleVideoIndex", 4);
                    Debug.Log("KidnapperLollipop = " + PlayerPrefs.GetInt("ObstacleVideoIndex"));
            }
                break;
                case "Monkey":
                    if (!PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Shield)
                    {
                        GameLogicController.instance.EnemyHit(other.gameObject);
                        PlayerPrefs.SetInt("ObstacleVideoIndex", 5);
                    }
                break;
            case "Pothole":
                if (!PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Shield)
                    {
                        GameLogicController.instance.EnemyHit(other.gameObject);
                        PlayerPrefs.SetInt("ObstacleVideoIndex", 6);
                    }
                break;
                case "RoadBlocker":
                if (!PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().IsInvinsible && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Shield)
                    {
                        GameLogicController.instance.EnemyHit(other.gameObject);
                        PlayerPrefs.SetInt("ObstacleVideoIndex", 7);
                    }
                break;
            }
    }
    /// <summary>
    /// Converts a duration in seconds to a panel Animator speed. Each speed is about 24 divided by
    /// the duration: 6 × 4 = 24, 10 × 2.4 = 24, 14 × 1.71 ≈ 23.94 and 18 × 1.33 ≈ 23.94.
    /// </summary>
    private float getpoweruppanelSpeed(float value) {
        float s = 0;

        // The cast truncates, so 6.9 matches case 6.
        switch ((int)value) {
            case 6:
                s = 4f;
                break;

            case 10:
                s = 2.4f;
                break;

            case 14:
                s = 1.71f;
                break;

            case 18:
                s = 1.33f;
                break;
        }
        // Any other duration returns 0, which halts the panel Animator.
        return s;
    }
    /// <summary>
    /// Stays a no-op until a Skateboard or Shield pickup has filled the field.
    /// </summary>
    public void DisablePowerParticle() {
        if (otherpowerSpriteRend != null) {
            foreach (SpriteRenderer item in otherpowerSpriteRend)
            {
                if (item.enabled) {
                    item.enabled = false;
                }
            }
        }
    }
    public void DisableMainPowerParticle()
    {
        if (mainpowerSpriteRend != null)
        {
            foreach (SpriteRenderer item in mainpowerSpriteRend)
            {
                if (item.enabled)
                {
                    item.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Turns off any lit effect sprites when this component goes away, but only while a
    /// PlayableCharacter instance still exists.
    /// </summary>
    private void OnDestroy()
    {
        if (PlayableCharacter.pcinstance != null)
        {
            DisablePowerParticle();
            DisableMainPowerParticle();
        }
    }
}
