/*
 * Shows the player's powerup attachments by switching on GameObjects from two inspector arrays,
 * chosen by the current powerup in GameLogicController and its UpgradePowerUps level. Each method
 * does nothing unless PlayableCharacter.pcinstance exists. Start hides everything. The check
 * methods only switch objects on, and the switch-off methods only clear a whole array once the
 * matching powerup is back to None. Graphics shown for a powerup therefore stay visible until that
 * reset runs.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
public class SwitchPowerUpGraphics : MonoBehaviour
{
    /// <summary>
    /// Indexed by powerup and level: skateboard uses 0-3, jetpack 7-10 and specs 11-13. The array
    /// therefore needs at least 14 entries.
    /// </summary>
    public GameObject[] powerupgraphics;
    /// <summary>
    /// Magnet levels use entries 0-2 and the multiplier uses 3-4, so at least 5 entries are needed.
    /// </summary>
    public GameObject[] mainpowerupgraphics;

    void Start()
    {
        if(PlayableCharacter.pcinstance!=null)
        {
            foreach (GameObject powerup in powerupgraphics)
            {
                powerup.SetActive(false);
            }
            foreach (GameObject powerup in mainpowerupgraphics)
            {
                powerup.SetActive(false);
            }
        }
    }

    public void checkmainpowerupgraphics()
    {
        if(PlayableCharacter.pcinstance!=null)
        {
            if (GameLogicController.instance.mainpowerup != GameLogicController.MainPowerUp.None)
            {
                switch (GameLogicController.instance.mainpowerup)
                {
                    case GameLogicController.MainPowerUp.Multiplier:
                        Debug.Log("ASSIGNING MULTIPLIER GRAPHICS");
                        // Any multiplier level of 1 or more shows the same two objects. Level 0
                        // shows none.
                        if (UpgradePowerUps.powerupstep0 >= 1)
                        {
                            mainpowerupgraphics[3].SetActive(true);
                            mainpowerupgraphics[4].SetActive(true);
                        }
                        break;
                    case GameLogicController.MainPowerUp.Magnet:
                        Debug.Log("ASSIGNING MAGNET GRAPHICS");
                        // Magnet levels 1, 2 and 3 each show one object. Other levels show
                        // nothing.
                        if (UpgradePowerUps.powerupstep1 == 1)
                        {
                            mainpowerupgraphics[0].SetActive(true);
                        }
                        else if (UpgradePowerUps.powerupstep1 == 2)
                        {
                            mainpowerupgraphics[1].SetActive(true);
                        }
                        else if (UpgradePowerUps.powerupstep1 == 3)
                        {
                            mainpowerupgraphics[2].SetActive(true);
                        }
                        break;
                  
                }
            }
        }      
    }

    public void checkpowerupgraphics()
    {
        if(PlayableCharacter.pcinstance!=null)
        {
            if (GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.None)
            {
                switch (GameLogicController.instance.activepowerup)
                {
                    case GameLogicController.ActivePowerUp.Skateboard:
                        Debug.Log("ASSIGNING SKATEBOARD GRAPHICS");
                        // Level 2 shows two objects together (entries 1 and 2); levels 1 and 3
                        // show one each.
                        if (UpgradePowerUps.powerupstep2 == 1)
                        {
                            powerupgraphics[0].SetActive(true);
                        }
                        else if (UpgradePowerUps.powerupstep2 == 2)
                        {
                            powerupgraphics[1].SetActive(true);
                            powerupgraphics[2].SetActive(true);
                        }
                        else if (UpgradePowerUps.powerupstep2 == 3)
                        {
                            powerupgraphics[3].SetActive(true);
                        }
                        break;
                    // The shield only logs here; no graphic is switched on for it.
                    case GameLogicController.ActivePowerUp.Shield:
                        Debug.Log("ASSIGNING SHIELD GRAPHICS");
                        break;
                    case GameLogicController.ActivePowerUp.Jetpack:
                        Debug.Log("ASSIGNING JUMPER GRAPHICS");
                        // Level 1 shows entries 7 and 8 together; levels 2 and 3 show one entry
                        // each.
                        if (UpgradePowerUps.powerupstep4 == 1)
                        {
                            powerupgraphics[7].SetActive(true);
                            powerupgraphics[8].SetActive(true);
                        }
                        else if (UpgradePowerUps.powerupstep4 == 2)
                        {
                            powerupgraphics[9].SetActive(true);
                        }
                        else if (UpgradePowerUps.powerupstep4 == 3)
                        {
                            powerupgraphics[10].SetActive(true);
                        }
                        break;
                    case GameLogicController.ActivePowerUp.Specs:
                        Debug.Log("ASSIGNING SPECS GRAPHICS");
                        if (UpgradePowerUps.powerupstep5 == 1)
                        {
                            powerupgraphics[11].SetActive(true);
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            powerupgraphics[12].SetActive(true);
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            powerupgraphics[13].SetActive(true);
                        }
                        break;
                }
            }
        }
    }

    public void switchoffpowerupgraphics()
    {
        if(PlayableCharacter.pcinstance!=null)
        {
            // Clears only when no active powerup remains. Calling it while one is still active
            // leaves every graphic as it is.
            if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.None)
            {
                foreach (GameObject powerup in powerupgraphics)
                {
                    powerup.SetActive(false);
                }
            }
        }
        
    }
    public void switchoffmainpowerupgraphics()
    {
        if(PlayableCharacter.pcinstance!=null)
        {
            // Same rule for the main powerup array. It clears only once mainpowerup is None.
            if (GameLogicController.instance.mainpowerup == GameLogicController.MainPowerUp.None)
            {
                foreach (GameObject powerup in mainpowerupgraphics)
                {
                    powerup.SetActive(false);
                }
            }
        }
        
    }
}
