/*
 * Spawns sky coin groups from a pool list at timed intervals while the game runs, and shows a
 * one-time tutorial that freezes the game. SkyCollectablesTimer starts either the tutorial routine
 * or the spawn routine, based on the Skycollectabletutorial flag loaded in Start. It starts
 * nothing while the coroutine field holds a routine. Each spawn removes a random item from
 * skycollectablecoinlist, enables it under ParentTrasform, and then schedules the next spawn, with
 * a delay that shrinks as level speed grows. FinishSkyCollectableTutorial saves the flag, restores
 * time and speed, and starts spawning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;

public class SkyCollectablesPooling : MonoBehaviour
{
    
    private float speedfactor;
    private float delay;
    private float templevelspeed;
    public Transform ParentTrasform;
    public Vector2 spawntimerange;
    public GameObject SkyTutorialCanvas;
    public List<GameObject> skycollectablecoinlist;
    /// <summary>
    /// Holds the stored tutorial or spawn routine; null means none is stored. Every start path
    /// checks it, and every stop path clears it.
    /// </summary>
    IEnumerator coroutine;

    int skycollectablecoinindex;

    /// <summary>
    /// A value of 0 means the tutorial is still due and 1 means it is done. Any other value makes
    /// SkyCollectablesTimer start nothing.
    /// </summary>
    public static int Skycollectabletutorial;
    void Awake()
    {
        
        this.gameObject.GetComponent<SkyCollectablesPooling>().enabled = true;   
    }

    private void Start()
    {
        // On first run the key is missing and GetInt returns 0, so the tutorial path is taken.
        Skycollectabletutorial = PlayerPrefs.GetInt("Skycollectabletutorial");
    }

    public void SkyCollectablesTimer(float cooltime)
    {
        if(Skycollectabletutorial == 0)
        {
            if (coroutine == null)
            {
                coroutine = StartSkyCollectableTutorial();
                StartCoroutine(coroutine);
            }
        }

        else if(Skycollectabletutorial == 1)
        {
            if (coroutine == null)
            {
                coroutine = SkyCollectablesAppear(cooltime);
                StartCoroutine(coroutine);
            }
        }
    }


    IEnumerator SkyCollectablesAppear(float cooltime)
    {
        // Waits out the cooldown, then keeps waiting while the status is anything other than
        // GameInProgress, which includes Tutorial.
        yield return new WaitForSeconds(cooltime);

        while (GameManager.Instance.Status != GameManager.GameStatus.GameInProgress)
        {
            // wait for a frame so that Unity doesn't crash
            yield return null;
        }


        // The int overload of Random.Range excludes the upper bound, so the index is always in
        // range. The list must hold at least one item here.
        skycollectablecoinindex = Random.Range(0,skycollectablecoinlist.Count);

        // Only the pool object with this name resets its child coins' names, positions and
        // collected animations before reuse.
        if (transform.name == "SkyCollectables_ObjectPool")
        {
            SpriteRenderer[] coininchildren = skycollectablecoinlist[skycollectablecoinindex].GetComponentsInChildren<SpriteRenderer>();
            foreach (var item in coininchildren)
            {
                item.transform.name = "Coin";
                item.transform.localPosition = Vector3.zero;
            }

            Animator[] coinaninator = skycollectablecoinlist[skycollectablecoinindex].GetComponentsInChildren<Animator>();

            foreach (var item in coinaninator)
            {
                if (item.GetCurrentAnimatorStateInfo(0).IsName("CoinCollected01"))
                {
                    item.Play("CoinIdle01");
                }

                if (item.GetCurrentAnimatorStateInfo(0).IsName("CoinCollected02"))
                {
                    item.Play("CoinIdle02");
                }
            }

        }
        // The item is enabled and reparented, then placed at this spawner's x while keeping its
        // own y.
        skycollectablecoinlist[skycollectablecoinindex].GetComponent<PoolObject>().ManualEnable();
        skycollectablecoinlist[skycollectablecoinindex].transform.SetParent(ParentTrasform);
        skycollectablecoinlist[skycollectablecoinindex].transform.position = new Vector3(transform.position.x, skycollectablecoinlist[skycollectablecoinindex].transform.position.y, 0);
        // For example, with spawntimerange (2, 4) and a speed 1.5 times the initial speed, min = 2
        // - 0.5 = 1.5 and max = 4 - 0.5 = 3.5. At 3 times the speed, min is 0 and is raised to
        // 0.5, and max is 2.
        speedfactor = LevelManager.Instance.CurrentSpeed / LevelManager.Instance.InitialSpeed;
        float mincooltime = spawntimerange.x - (speedfactor - 1f);
        float maxcooltime = spawntimerange.y - (speedfactor - 1f);
        // Clamping with the value itself as the upper bound works as a floor only: 0.5 s for min
        // and 1 s for max.
        mincooltime = Mathf.Clamp(mincooltime, 0.5f, mincooltime);
        maxcooltime = Mathf.Clamp(maxcooltime, 1f, maxcooltime);
        delay = Random.Range(mincooltime, maxcooltime);
        
        // Removed so it cannot be picked again until ResetPooledObject hands it back.
        skycollectablecoinlist.RemoveAt(skycollectablecoinindex);

        // Clears the field before calling SkyCollectablesTimer; otherwise the null guard there
        // would block the next spawn and the chain would end.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }

        SkyCollectablesTimer(delay);

    }


    public void StopSkyCollectables()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }


    IEnumerator StartSkyCollectableTutorial()
    {
        

        yield return new WaitForSeconds(1f);

        // The tutorial shows only if the game is in progress after one second; otherwise nothing
        // is paused.
        if (GameManager.Instance.Status == GameManager.GameStatus.GameInProgress )
        {
            SkyTutorialCanvas.SetActive(true);
            GameManager.Instance.SetStatus(GameManager.GameStatus.Tutorial);
            // Saves the speed so FinishSkyCollectableTutorial can add it back after StopSpeed.
            templevelspeed = LevelManager.Instance.CurrentSpeed;
            LevelManager.Instance.StopSpeed();
            PlayableCharacter.pcinstance.GetComponentInChildren<Animator>().speed = 0.1f;
            if (PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>() != null)
            {
                PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>().Stop();
            }
            

            // Pauses time only when it is not already paused.
            if (Time.timeScale > 0.01f)
            {
                GameManager.Instance.SetTimeScale(0);
            }
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
        }
        // Cleared when the tutorial was skipped too, so the next call can start it again.
        coroutine = null;
    }

    public void AddSkyCollectableBackToList(GameObject skycoin)
    {
        skycollectablecoinlist.Add(skycoin);
    }

    public void FinishSkyCollectableTutorial()
    {
        // Acts only on the first finish, setting the flag to 1 and reading it back into the static
        // field.
        if(Skycollectabletutorial == 0)
        {
            PlayerPrefs.SetInt("Skycollectabletutorial", 1);
            Skycollectabletutorial = PlayerPrefs.GetInt("Skycollectabletutorial");

            GameManager.Instance.SetStatus(GameManager.GameStatus.GameInProgress);


            // Time is restored before spawning starts, because WaitForSeconds counts scaled time
            // and would never end at a time scale of 0.
            if (Time.timeScale < 0.01f)
            {
                GameManager.Instance.SetTimeScale(1);
            }

            SkyTutorialCanvas.SetActive(false);
            LevelManager.Instance.AddSpeed(templevelspeed);

            Debug.Log("SKY COLLECTABLE LEARNED!!");

            // Starts spawning after 0.1 s, unless a routine is already stored.
            if (coroutine == null)
            {
                coroutine = SkyCollectablesAppear(0.1f);
                StartCoroutine(coroutine);
            }
            PlayableCharacter.pcinstance.GetComponentInChildren<Animator>().speed = 1f;
            if (PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>() != null)
            {
                PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>().Play();
            }
            
            Debug.Log("Game State = " + GameManager.Instance.Status);

        }
    }
}
