/*
 * Returns pooled objects to a reusable state as they pass through this trigger zone. On entry,
 * coins, obstacles, power-ups, pits and rewards have their animators put back to idle states, and
 * coins and power-ups are moved to their parent's origin. On exit, objects are grouped by tag and
 * reparented under one of the pooledobjectparent entries, disabled through
 * PoolObject.ManualDisable and moved to that parent's x position. Environment pieces, coins,
 * power-up collectables and sky collectables are also added back to their pool's list. Tags are
 * compared as exact strings, and any tag outside these lists is ignored.
 */
using UnityEngine;

public class ResetPooledObject : MonoBehaviour
{
    /// <summary>
    /// Indexed by category in OnTriggerExit2D: 0 environment, 1 collectables, 2 obstacles, 3
    /// power-up collectables, 4 special power-ups, 5 rewards, 6 sky collectables. Index 0 and 1
    /// need an ObjectPooling, 3 a PowerUpPooling and 6 a SkyCollectablesPooling component.
    /// </summary>
    public GameObject[] pooledobjectparent;
    void OnTriggerEnter2D(Collider2D other)
    {
        // Coins are matched by object name, not tag. Renaming to Coin below means the coin no
        // longer matches this check until its name is CollectableCoin again.
        if (other.gameObject.name == "CollectableCoin")
        {
            // Each collected animation maps to its own idle state. A coin in any other state keeps
            // playing.
            if(other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CoinCollected01"))
            {
                other.gameObject.GetComponent<Animator>().Play("CoinIdle01");
            }

            if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CoinCollected02"))
            {
                other.gameObject.GetComponent<Animator>().Play("CoinIdle02");
            }
            other.gameObject.name = "Coin";
            // Puts the coin back on its parent's origin so it reappears in its slot within the
            // group.
            other.transform.localPosition = Vector3.zero;
        }



        // The switch inside lists the same tags as this check.
        if (other.gameObject.tag == "KidnapperBalloon" || other.gameObject.tag == "KidnapperLollipop" || other.gameObject.tag == "CartMan"
            || other.gameObject.tag == "Monkey" || other.gameObject.tag == "Pothole" || other.gameObject.tag == "RoadBlocker" || 
            other.gameObject.tag == "MadDog" || other.gameObject.tag == "AuntyTrash")
        {
            // Each obstacle's animator sits at a different place in its hierarchy, so the child
            // indexes follow the prefab layout. GetChild throws if a prefab has fewer children
            // than the index used.
            switch (other.gameObject.tag)
            {
                case "KidnapperBalloon":
                    other.gameObject.GetComponentInChildren<Animator>().Play("KidnapperWithBalloon");
                    break;
                case "KidnapperLollipop":
                    other.gameObject.GetComponentInChildren<Animator>().Play("KidnapperWithLollipop");
                    break;
                case "CartMan":
                    // The CartMan animator is found under the second child of the first child.
                    other.gameObject.transform.GetChild(0).GetChild(1).GetComponentInChildren<Animator>().Play("Chintu_Idle");
                    break;
                case "Monkey":
                    other.gameObject.GetComponentInChildren<Animator>().Play("MonkeySwing");
                    break;
                case "Pothole":
                    other.gameObject.GetComponentInChildren<Animator>().Play("Chintu_Idle");
                    break;
                case "RoadBlocker":
                    other.gameObject.transform.GetChild(2).GetComponentInChildren<Animator>().Play("Chintu_Idle");
                    break;
                case "MadDog":
                    other.gameObject.GetComponentInChildren<Animator>().Play("DogIdle");
                    break;
                case "AuntyTrash":
                    {
                        // AuntyTrash resets two animators: the aunty under child 0/1, and the
                        // trash under child 6 of that object.
                        other.gameObject.transform.GetChild(0).GetChild(1).GetComponent<Animator>().Play("idleaunty");
                        other.gameObject.transform.GetChild(0).GetChild(1).GetChild(6).GetComponent<Animator>().Play("TrashIdle");
                        // GameObject.Find searches the scene by name and finds only active
                        // objects. The null check lets the reset go ahead when that object is not
                        // present.
                        GameObject hitDetect = GameObject.Find("Chintu_AuntyCollision");
                        if (hitDetect != null)
                            hitDetect.GetComponent<Animator>().Play("Chintu_Idle");
                    }
                    break;
                default: other.gameObject.GetComponent<PoolObject>().ManualDisable(); break;
            }

           
        }

        if (other.gameObject.tag == "Pit")
        {
            other.gameObject.GetComponentInChildren<Animator>().Play("Chintu_Idle");
        }

        // Every power-up tag is snapped to its parent's origin. Play is called only when the
        // animator is not already in PowerUpIdle.
        if (other.gameObject.tag == "Magnet" || other.gameObject.tag == "Multiplier" || other.gameObject.tag == "Jetpack" || other.gameObject.tag == "Shield" || other.gameObject.tag == "Skateboard" || other.gameObject.tag == "Specs")
        {
            other.gameObject.transform.localPosition = Vector3.zero;
            
            if(other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PowerUpIdle") == false)
            {
                other.gameObject.GetComponent<Animator>().Play("PowerUpIdle");
            }
        }

        if (other.gameObject.tag == "Reward")
        {
            other.gameObject.GetComponentInChildren<Animator>().Play("CoinBagIdle");
        }
    }


    /// <summary>
    /// Runs as objects leave the zone. Each branch parents the object first, then disables it, then
    /// moves it to the pool parent's x while keeping its own y and setting z to 0.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        
        if (other.gameObject.tag == "Environment")
        {
            other.gameObject.transform.SetParent(pooledobjectparent[0].transform);
            other.gameObject.GetComponent<PoolObject>().ManualDisable();
            other.gameObject.transform.position = new Vector3(pooledobjectparent[0].transform.position.x, other.gameObject.transform.position.y, 0);
            // Adds the object back to the list that the spawner draws from, so it can be picked
            // again.
            pooledobjectparent[0].GetComponent<ObjectPooling>().AddBackgroundElementsBackToList(other.gameObject);

        }

        if (other.gameObject.tag == "Collectables")
        {

            other.gameObject.transform.SetParent(pooledobjectparent[1].transform);
            other.gameObject.GetComponent<PoolObject>().ManualDisable();
            other.gameObject.transform.position = new Vector3(pooledobjectparent[1].transform.position.x, other.gameObject.transform.position.y, 0);
            pooledobjectparent[1].GetComponent<ObjectPooling>().AddCollectableCoinBackToList(other.gameObject);
        }

        // Obstacles are only reparented and disabled here; no list is refilled for them.
        if (other.gameObject.tag == "KidnapperBalloon" || other.gameObject.tag == "KidnapperLollipop" || other.gameObject.tag == "CartMan"
            || other.gameObject.tag == "Monkey" || other.gameObject.tag == "Pothole" || other.gameObject.tag == "RoadBlocker" ||
            other.gameObject.tag == "MadDog" || other.gameObject.tag == "AuntyTrash")
        {

            other.gameObject.transform.SetParent(pooledobjectparent[2].transform);
            other.gameObject.GetComponent<PoolObject>().ManualDisable();
            other.gameObject.transform.position = new Vector3(pooledobjectparent[2].transform.position.x, other.gameObject.transform.position.y, 0);
        }

        if (other.gameObject.tag == "PowerUpCollectables")
        {

            other.gameObject.transform.SetParent(pooledobjectparent[3].transform);
            other.gameObject.GetComponent<PoolObject>().ManualDisable();
            other.gameObject.transform.position = new Vector3(pooledobjectparent[3].transform.position.x, other.gameObject.transform.position.y, 0);
            pooledobjectparent[3].GetComponent<PowerUpPooling>().AddPowerCollectableBackToList(other.gameObject);
        }

        if (other.gameObject.tag == "SpecialPowerUps")
        {

            other.gameObject.transform.SetParent(pooledobjectparent[4].transform);
            other.gameObject.GetComponent<PoolObject>().ManualDisable();
            other.gameObject.transform.position = new Vector3(pooledobjectparent[4].transform.position.x, other.gameObject.transform.position.y, 0);
        }

        if (other.gameObject.tag == "Reward")
        {

            other.gameObject.transform.SetParent(pooledobjectparent[5].transform);
            other.gameObject.GetComponent<PoolObject>().ManualDisable();
            other.gameObject.transform.position = new Vector3(pooledobjectparent[5].transform.position.x, other.gameObject.transform.position.y, 0);
        }

        if (other.gameObject.tag == "SkyCollectables")
        {

            other.gameObject.transform.SetParent(pooledobjectparent[6].transform);
            other.gameObject.GetComponent<PoolObject>().ManualDisable();
            other.gameObject.transform.position = new Vector3(pooledobjectparent[6].transform.position.x, other.gameObject.transform.position.y, 0);
            // Refills the list that SkyCollectablesAppear removes items from.
            pooledobjectparent[6].GetComponent<SkyCollectablesPooling>().AddSkyCollectableBackToList(other.gameObject);
        }
    }
}
