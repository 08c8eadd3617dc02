using UnityEngine;

/// <summary>
/// Buys power-up upgrades with saved coins. Steps run from 0 to 3 for multiplier (0), magnet (1),
/// skateboard (2), shield (3), jetpack (4) and specs (5), and are saved so that the game reads them.
/// </summary>
public class UpgradePowerUps : MonoBehaviour
{
    public static int powerupstep0;
    public static int powerupstep1;
    public static int powerupstep2;
    public static int powerupstep3;
    public static int powerupstep4;
    public static int powerupstep5;

    /// <summary>
    /// Price of step 1, 2 and 3; the first coin bag's 1500 coins must cover step 1.
    /// </summary>
    public int[] StepPrices = { 1500, 3000, 6000 };

    void Awake()
    {
        for (int i = 0; i < 6; i++)
        {
            SetStep(i, PlayerPrefs.GetInt("powerupstep" + i));
        }
    }

    /// <summary>
    /// Upgrade button handler. Coins that fall short buy nothing and change nothing.
    /// </summary>
    public void UpgradePower(int powerindex)
    {
        int step = GetStep(powerindex);
        int coins = PlayerPrefs.GetInt("finaltotalcoins");
        if (step >= 3 || coins < StepPrices[step])
        {
            return;
        }

        // The run's own copy is updated too, or the run's end would put the coins back.
        coins -= StepPrices[step];
        PlayerPrefs.SetInt("finaltotalcoins", coins);
        GameLogicController.finaltotalcoins = coins;

        step++;
        SetStep(powerindex, step);
        PlayerPrefs.SetInt("powerupstep" + powerindex, step);
        if (powerindex >= 2)
        {
            PlayerPrefs.SetInt("poweruppurchased" + powerindex, 1);
        }
        // CollisionEvents adds this to its 6 seconds: 10, 14 or 18.
        if (powerindex >= 1 && powerindex <= 4)
        {
            PlayerPrefs.SetFloat("poweruptime" + powerindex, 4 * step);
        }

        GameStats.instance.PowerUpgradeStats(powerindex);
        GameStats.instance.CheckAllPowerUpUpgradedStats();

        if (PowerUpgradeTutorial.instance != null && PowerUpgradeTutorial.instance.CoinBagPowerPurchaseStatus)
        {
            PowerUpgradeTutorial.instance.PowerPurchaseFinished();
        }
    }

    static int GetStep(int powerindex)
    {
        switch (powerindex)
        {
            case 0: return powerupstep0;
            case 1: return powerupstep1;
            case 2: return powerupstep2;
            case 3: return powerupstep3;
            case 4: return powerupstep4;
            default: return powerupstep5;
        }
    }

    static void SetStep(int powerindex, int step)
    {
        switch (powerindex)
        {
            case 0: powerupstep0 = step; break;
            case 1: powerupstep1 = step; break;
            case 2: powerupstep2 = step; break;
            case 3: powerupstep3 = step; break;
            case 4: powerupstep4 = step; break;
            default: powerupstep5 = step; break;
        }
    }
}
