/*
 * Picks an enemy from one of three pools according to how far the level's current speed has
 * drifted from its initial speed, skipping the enemy shown just before, and switches the pooled
 * object on at the spawner's x. EnemyTimer schedules EnemyAppear by name after a delay.
 * EnemyAppear stores the chosen object, its name and its tag in fields, and CheckEnemyAlertStatus
 * reads the object and tag right afterwards when the Specs power-up is active. It then plays a
 * warning animation on DangerIndicator chosen by the tag and UpgradePowerUps.powerupstep5.
 */
using UnityEngine;

//This script spawns the enemy characters randomly based on the difficulty.
public class EnemyPooling : MonoBehaviour {

    /// <summary>
    /// Pools of objects already in the scene, each needing a PoolObject component; EnemyAppear uses
    /// them for low, medium and high speed differences.
    /// </summary>
    public GameObject[] EasyEnemyPool;
    public GameObject[] MedEnemyPool;
    public GameObject[] HardEnemyPool;

    //Name of the enemy that was shown before.
    private string spawnedobjectname;
    /// <summary>
    /// Tag of the last enabled enemy; CheckEnemyAlertStatus switches on it to choose the animation.
    /// </summary>
    private string enemytag;

    public Transform ParentTrasform;

    /// <summary>
    /// Its Animator plays the alert animations.
    /// </summary>
    public GameObject DangerIndicator;

    /// <summary>
    /// Last enemy enabled by EnemyAppear; stays null until the first spawn, and
    /// CheckEnemyAlertStatus reads its x position.
    /// </summary>
    GameObject enemy;

    /// <summary>
    /// Index into whichever pool EnemyAppear is drawing from; each call picks it again.
    /// </summary>
    int i;
    private void Awake()
    {
        // Awake runs even while the component is disabled, as long as the GameObject is active, so
        // this switches on the first EnemyPooling found on the object, which lets Start and later
        // updates run.
        this.gameObject.GetComponent<EnemyPooling>().enabled = true;
    }
    // Use this for initialization
    void Start () {

        // Placeholder name, so the first pick from any pool passes the duplicate check unless an
        // entry carries this exact name.
        spawnedobjectname = "unknown";
    }

    public void EnemyTimer(float enemycooltime)
    {
        // Invoke looks up EnemyAppear by name after enemycooltime seconds; each call schedules one
        // more appearance, so several calls queue several spawns.
        Invoke("EnemyAppear", enemycooltime);
    }

    public void EnemyAppear()
     {
  
        // The tier is chosen from the absolute gap between the two speeds: initial 10 and current
        // 22 give 12, which selects the medium pool. The gap is never negative, so the first test
        // reduces to a gap of 10 or less.
        float speeddifference = Mathf.Abs(MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.CurrentSpeed - MoreMountains.InfiniteRunnerEngine.LevelManager.Instance.InitialSpeed);

        if (speeddifference >= 0f && speeddifference <= 10f)
            {
                 // The redraw loop compares names only, and spawnedobjectname is shared by all
                 // three pools, so the check also applies across a tier change.
                 i = Random.Range(0, EasyEnemyPool.Length);

                //Prevent spawn of duplicate object.
                while (EasyEnemyPool[i].gameObject.name == spawnedobjectname)
                {
                    i = Random.Range(0, EasyEnemyPool.Length);
                }

                enemy = EasyEnemyPool[i].gameObject;

                spawnedobjectname = EasyEnemyPool[i].gameObject.name;

                enemytag = EasyEnemyPool[i].gameObject.tag;

                // The pooled object is switched on in place rather than instantiated, then placed
                // under ParentTrasform at the spawner's x, keeping its own y and setting z to 0.
                EasyEnemyPool[i].GetComponent<PoolObject>().ManualEnable();
                EasyEnemyPool[i].transform.SetParent(ParentTrasform);
                EasyEnemyPool[i].transform.position = new Vector3(this.transform.position.x, EasyEnemyPool[i].transform.position.y, 0f);
               



            }
            else if (speeddifference > 10f && speeddifference <= 25f)
            {
                // Same steps as the easy branch, for gaps above 10 up to 25.
                i = Random.Range(0, MedEnemyPool.Length);
            //Prevent spawn of duplicate object.
            while (MedEnemyPool[i].gameObject.name == spawnedobjectname)
            {
                i = Random.Range(0, MedEnemyPool.Length);
            }

            enemy = MedEnemyPool[i].gameObject;

            spawnedobjectname = MedEnemyPool[i].gameObject.name;

            enemytag = MedEnemyPool[i].gameObject.tag;

            MedEnemyPool[i].GetComponent<PoolObject>().ManualEnable();
                MedEnemyPool[i].transform.SetParent(ParentTrasform);
                MedEnemyPool[i].transform.position = new Vector3(this.transform.position.x, MedEnemyPool[i].transform.position.y, 0f);

            }
            else if (speeddifference > 25f) {
                // Any gap above 25 uses the hard pool.
                i = Random.Range(0, HardEnemyPool.Length);

            //Prevent spawn of duplicate object.
            while (HardEnemyPool[i].gameObject.name == spawnedobjectname)
            {
                i = Random.Range(0, HardEnemyPool.Length);
            }

            enemy = HardEnemyPool[i].gameObject;

            spawnedobjectname = HardEnemyPool[i].gameObject.name;

            enemytag = HardEnemyPool[i].gameObject.tag;

            HardEnemyPool[i].GetComponent<PoolObject>().ManualEnable();
                HardEnemyPool[i].transform.SetParent(ParentTrasform);
                HardEnemyPool[i].transform.position = new Vector3(this.transform.position.x, HardEnemyPool[i].transform.position.y, 0f);

            }

        // With Specs active, the indicator is checked straight after each spawn, using the enemy
        // and tag just stored.
        if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Specs)
        {
                CheckEnemyAlertStatus();

        }

        }


    //This method shows what type of enemy alert indicator will be shown.
    public void CheckEnemyAlertStatus()
    {

        var IndicatorAnimation = DangerIndicator.GetComponent<Animator>();


        if (enemy != null) { 
       
            // No animation plays if the last enemy's x is below 10.
            if (enemy.GetComponent<Transform>().position.x >= 10f)
            {
                // powerupstep5 1 plays the generic AlertIndicator for every tag. 2 plays
                // UpperDangerIndicator for Monkey and KidnapperBalloon and LowerDangerIndicator
                // for the rest. 3 plays an animation specific to that tag.
                switch (enemytag)
                {
                    case "CartMan":
                    if (UpgradePowerUps.powerupstep5 == 1)
                        {

                            IndicatorAnimation.Play("AlertIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            IndicatorAnimation.Play("LowerDangerIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            IndicatorAnimation.Play("CartmanAlertIndicator");
                        }
                        break;
                    case "MadDog":
                        if (UpgradePowerUps.powerupstep5 == 1)
                        {

                            IndicatorAnimation.Play("AlertIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            IndicatorAnimation.Play("LowerDangerIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            IndicatorAnimation.Play("MadDogDangerIndicator");
                        }
                        break;

                    case "Monkey":
                        if (UpgradePowerUps.powerupstep5 == 1)
                        {

                            IndicatorAnimation.Play("AlertIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            IndicatorAnimation.Play("UpperDangerIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            IndicatorAnimation.Play("MonkeyAlertIndicator");
                        }
                        break;

                    case "AuntyTrash":
                        if (UpgradePowerUps.powerupstep5 == 1)
                        {

                            IndicatorAnimation.Play("AlertIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            IndicatorAnimation.Play("LowerDangerIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            IndicatorAnimation.Play("AuntyAlertIndicator");
                        }
                        break;

                    case "KidnapperBalloon":
                        if (UpgradePowerUps.powerupstep5 == 1)
                        {

                            IndicatorAnimation.Play("AlertIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            IndicatorAnimation.Play("UpperDangerIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            IndicatorAnimation.Play("KidnapperBalloonAlertIndicator");
                        }
                        break;


                    case "KidnapperLollipop":
                        if (UpgradePowerUps.powerupstep5 == 1)
                        {

                            IndicatorAnimation.Play("AlertIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            IndicatorAnimation.Play("LowerDangerIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            IndicatorAnimation.Play("KidnapperLollipopAlertIndicator");
                        }
                        break;

                    case "Pothole":
                        if (UpgradePowerUps.powerupstep5 == 1)
                        {

                            IndicatorAnimation.Play("AlertIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            IndicatorAnimation.Play("LowerDangerIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            IndicatorAnimation.Play("PotholeAlertIndicator");
                        }
                        break;

                    case "RoadBlocker":
                        if (UpgradePowerUps.powerupstep5 == 1)
                        {

                            IndicatorAnimation.Play("AlertIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 2)
                        {
                            IndicatorAnimation.Play("LowerDangerIndicator");
                        }
                        else if (UpgradePowerUps.powerupstep5 == 3)
                        {
                            IndicatorAnimation.Play("RoadBlockerAlertIndicator");
                        }
                        break;

                    // Unlisted tags play nothing, and in each case powerupstep5 values outside 1
                    // to 3 also play nothing.
                    default:
                        break;

                }
            }
        }

    
    }
}
