/*
 * Runs a two-stage swipe tutorial when the saved GameInstructions flag is 0, which is also what
 * PlayerPrefs returns when the key was never written. Start switches off every spawn pool's
 * ObjectPooling and starts a coroutine. That coroutine waits for the coin pool to move left of x =
 * 1, then freezes play and shows the swipe-up help. When DisableSwipeupevent is called, speed is
 * restored and a second coroutine does the same with the road obstacle and the swipe-down help.
 * DisableSwipedownevent stores 1, turns pooling back on and hides the tutorial objects two seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class GameInstructionManager : MonoBehaviour
{
    public GameObject coinpool;
    public GameObject roadobstacle;
    public GameObject gamehelpscreen;
    public GameObject[] spawnpools;
    /// <summary>
    /// Holds whichever tutorial coroutine is current; it is non-null only after Start took the
    /// tutorial path, and DisableSwipeupevent checks that before chaining the swipe-down step.
    /// </summary>
    IEnumerator coroutine;

    /// <summary>
    /// Speed read from LevelManager in Start; DisableSwipeupevent adds it back after
    /// EnableSwipeupevent has stopped the level.
    /// </summary>
    private float initialspeed;

    void Start()
    {
        initialspeed = LevelManager.Instance.InitialSpeed;

        // A stored value other than 0 or 1 matches neither branch, so the pool components keep
        // whatever enabled state they had in the scene.
        if (PlayerPrefs.GetFloat("GameInstructions") == 0)
        {
            foreach (GameObject gameobj in spawnpools)
            {
                if (gameobj != null)
                {
                    gameobj.GetComponent<ObjectPooling>().enabled = false;
                }
            }

            if (coroutine == null)
            {
                coroutine = startswipeupevent();
                StartCoroutine(coroutine);
            }
        }
        else if (PlayerPrefs.GetFloat("GameInstructions") == 1)
        {
            foreach (GameObject gameobj in spawnpools)
            {
                if (gameobj != null)
                {
                    gameobj.GetComponent<ObjectPooling>().enabled = true;
                }
            }
        }
    }

    IEnumerator startswipeupevent()
    {
        coinpool.SetActive(true);
        // Swipe input stays off while the coin pool approaches, until EnableSwipeupevent turns it
        // back on at the pause.
        GetComponent<SwipeManager>().enabled = false;

        // Polls once per frame; if the pool never reaches x < 1, the tutorial never pauses and the
        // help screen never appears.
        while (coinpool.GetComponent<Transform>().position.x >= 1f)
        {
            yield return null;
        }

        EnableSwipeupevent();
    }

    public void EnableSwipeupevent()
    {
        GetComponent<SwipeManager>().enabled = true;
        GameManager.Instance.SetStatus(GameManager.GameStatus.Tutorial);
        LevelManager.Instance.StopSpeed();
        PlayableCharacter.pcinstance.GetComponentInChildren<Animator>().speed = 0.1f;

        if (PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>() != null)
        {
            PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>().Stop();
        }

        gamehelpscreen.SetActive(true);
        gamehelpscreen.GetComponentInChildren<Animator>().Play("GameHelp_SwipeUp");
        
    }

    public void DisableSwipeupevent()
    {
        GetComponent<SwipeManager>().enabled = false;
        GameManager.Instance.SetStatus(GameManager.GameStatus.GameInProgress);
        LevelManager.Instance.AddSpeed(initialspeed);
        PlayableCharacter.pcinstance.GetComponentInChildren<Animator>().speed = 1f;

        if (PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>() != null)
        {
            PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>().Play();
        }

        gamehelpscreen.SetActive(false);

        // Stops the current coroutine before the field is reused for the swipe-down step.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = startswipedownevent();
            StartCoroutine(coroutine);
        }
    }

    IEnumerator startswipedownevent()
    {
        roadobstacle.SetActive(true);

        while (roadobstacle.GetComponent<Transform>().position.x >= 1f)
        {
            yield return null;
        }

        EnableSwipedownevent();
    }

    public void EnableSwipedownevent()
    {
        GetComponent<SwipeManager>().enabled = true;
        GameManager.Instance.SetStatus(GameManager.GameStatus.Tutorial);
        LevelManager.Instance.SetSpeed();
        PlayableCharacter.pcinstance.GetComponentInChildren<Animator>().speed = 0.1f;

        if (PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>() != null)
        {
            PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>().Stop();
        }

        gamehelpscreen.SetActive(true);
        gamehelpscreen.GetComponentInChildren<Animator>().Play("GameHelp_SwipeDown");

    }

    public void DisableSwipedownevent()
    {
        roadobstacle.GetComponent<Collider2D>().enabled = false;
        GameManager.Instance.SetStatus(GameManager.GameStatus.GameInProgress);
        LevelManager.Instance.AddSpeed(50f);
        PlayableCharacter.pcinstance.GetComponentInChildren<Animator>().speed = 1f;

        if (PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>() != null)
        {
            PlayableCharacter.pcinstance.GetComponentInChildren<ParticleSystem>().Play();
        }

        gamehelpscreen.SetActive(false);
        PlayerPrefs.SetFloat("GameInstructions", 1);

        foreach (GameObject gameobj in spawnpools)
        {
            if (gameobj != null)
            {
                gameobj.GetComponent<ObjectPooling>().enabled = true;
            }
        }
        // Invoked by name, so renaming Destroyelements silently breaks the delayed cleanup.
        Invoke("Destroyelements", 2f);
    }

    public void Destroyelements()
    {
        // Deactivates rather than destroys, so both objects stay in the scene.
        coinpool.SetActive(false);
        roadobstacle.SetActive(false);
    }
}
