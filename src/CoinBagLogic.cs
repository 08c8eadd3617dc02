using UnityEngine;
using UnityEngine.UI;
using MoreMountains.InfiniteRunnerEngine;

//This script keeps track of the distance points and alternates coin bag appearances based on conditions.
public class CoinBagLogic : MonoBehaviour {

    public GameObject CoinBag;
    public Transform ParentTrasform;
    public Text MilestoneText;

    //Distance point value.
    private float distancepoints;

    //Tracks when is the next coin bag spawn.
    private float coinbagtimer;

    private void Start()
    {
        // First coin bag appears at 100 points.
        coinbagtimer = 100f;
    }


    public void Update()
    {
        CalculateCoinBag();
    }

    //This method checks when is the next coin bag spawn.
    public void CalculateCoinBag()
    {
        // Points are truncated to a whole number, so the exact match against 10 below can hit.
        distancepoints = (int)GameManager.Instance.Points;

        // Bags only appear once the power upgrade tutorial has been completed.
        if (distancepoints >= coinbagtimer && PowerUpgradeTutorial.powerupgradeinstruction == 1)
        {
            // The threshold doubles after each bag: 100, 200, 400, 800 and so on.
            coinbagtimer = coinbagtimer * 2;
            CoinBagAppear();
        }

        // The tutorial is shown while the points sit at exactly 10, which may be on several frames
        // in a row.
        if (distancepoints == 10f && PowerUpgradeTutorial.powerupgradeinstruction == 0)
        {
            PowerUpgradeTutorial.instance.ShowPowerUpgradeElements();

        }
    }

    //This method shows the coin bag image and the points.
    private void CoinBagAppear()
    {
        CoinBag.GetComponent<PoolObject>().ManualEnable();
        CoinBag.transform.SetParent(ParentTrasform);
        // Shows the points reached when the bag appeared, not the threshold that was crossed.
        MilestoneText.text = distancepoints.ToString();
       
    }

   

 }
