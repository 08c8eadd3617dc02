/*
 * Turns touch input into player actions. Each frame, unless the game is over or paused, it either
 * reads a one-finger swipe to make the Jumper jump or descend, or, during jetpack flight, reads a
 * held touch to thrust up and a release to pull down. The first use of each swipe dismisses its
 * instruction through GameInstructionManager and is remembered in PlayerPrefs. The last swipe
 * direction is published in the static swipeDirection.
 */
using UnityEngine;

public class SwipeManager : MonoBehaviour
{
    /// <summary>
    /// Persisted flags loaded in Start. A value of 0 means that swipe's instruction has not been
    /// dismissed yet; once it is, the flag becomes 1 and the gesture acts.
    /// </summary>
    public static int SwipeUpInstructions;
    public static int SwipeDownInstructions;
    public float minSwipeLength;
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;
    /// <summary>
    /// Last classified swipe, shared statically. It is reset to None when there is no touch or the
    /// drag is too short. A mostly sideways swipe leaves it unchanged.
    /// </summary>
    public static Swipe swipeDirection;
    /// <summary>
    /// Seconds the current jetpack touch has been held. It is reset only when the touch ends.
    /// </summary>
    private float acumTime;
    private float holdTime = 0.01f;
    private Transform playertrans;
    private float tempplayerpos;
    private Jumper playerjumper;
    private SkyCollectablesPooling skycollectable;


    void Start()
    {
        // Screen height is an int, so the division truncates before rounding. A 1080-pixel screen
        // gives 1080 / 60 = 18 pixels.
        minSwipeLength = Mathf.RoundToInt(Screen.currentResolution.height / 60);
        // Both references come from the object tagged Player, so one must exist when Start runs.
        playertrans = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        playerjumper = GameObject.FindGameObjectWithTag("Player").GetComponent<Jumper>();
        SwipeUpInstructions = PlayerPrefs.GetInt("SwipeUpInstructions");
        SwipeDownInstructions = PlayerPrefs.GetInt("SwipeDownInstructions");
    }

    void Update()
    {
        if (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.GameOver || MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.Paused)
        {
            return;
        }
        else
        {
            // Swipes and holds are exclusive. Swipes count only when the player is not flying and
            // no jetpack is active; holds count only when both are true. In mixed cases neither
            // runs.
            if (Jumper.State != PlayerState.FLYING && GameLogicController.instance.activepowerup != GameLogicController.ActivePowerUp.Jetpack)
            {
                DetectSwipe();
            }
            if (Jumper.State == PlayerState.FLYING && GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Jetpack)
            {
                DetectTouchHold();
            }
        }
    }

    public void DetectSwipe()
    {
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }

            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // With an 18-pixel threshold, a 10-pixel tap counts as no swipe.
                if (currentSwipe.magnitude < minSwipeLength)
                {
                    swipeDirection = Swipe.None;
                    return;
                }

                currentSwipe.Normalize();

                // After normalising, |x| < 0.85 keeps swipes within about 58 degrees of vertical.
                // For example, a drag of (30, 40) becomes (0.6, 0.8) and counts as up. A drag of
                // (90, 10) matches neither branch.
                if (currentSwipe.y >= 0 && currentSwipe.x > -0.85f && currentSwipe.x < 0.85f)
                {
                    swipeDirection = Swipe.Up;
                    // The first up swipe dismisses its instruction and saves the flag as 1, so the
                    // same swipe also jumps.
                    if (SwipeUpInstructions == 0)
                    {
                        GetComponent<GameInstructionManager>().DisableSwipeupevent();
                        PlayerPrefs.SetInt("SwipeUpInstructions", 1);
                        SwipeUpInstructions = PlayerPrefs.GetInt("SwipeUpInstructions");    
                    }
                    if (SwipeUpInstructions == 1)
                    {
                        if (playerjumper != null)
                        {
                            playerjumper.Jump();
                            Debug.Log("SWIPE UP DETECTED.NOW JUMPING!!");
                        }
                    }                 
                }
                if (currentSwipe.y < 0 && currentSwipe.x > -0.85f && currentSwipe.x < 0.85f)
                {
                    swipeDirection = Swipe.Down;
                    // Down swipes do nothing until the up instruction has been dismissed. After
                    // that, the first down swipe dismisses its own instruction and descends at
                    // once.
                    if (SwipeUpInstructions == 1)
                    {
                        if (SwipeDownInstructions == 0)
                        {
                            GetComponent<GameInstructionManager>().DisableSwipedownevent();
                            PlayerPrefs.SetInt("SwipeDownInstructions", 1);
                            SwipeDownInstructions = PlayerPrefs.GetInt("SwipeDownInstructions");
                        }
                        if (SwipeDownInstructions == 1)
                        {
                            if (playerjumper != null)
                            {
                                playerjumper.Descent();
                                Debug.Log("SWIPE DOWN DETECTED NOW DESCENDING!!");
                            }   
                        }
                    }
                }
            }
        }
        else
        {
            swipeDirection = Swipe.None;
        }
    }

    public void DetectTouchHold()
    {
        // Keeps the player between heights 2.5 and 5 every frame while jetpacking.
        tempplayerpos = playertrans.position.y;
        tempplayerpos = Mathf.Clamp(playertrans.position.y, 2.5f, 5f);
        playertrans.position = new Vector3(playertrans.position.x, tempplayerpos, playertrans.position.z);
        if (Input.touchCount > 0)
        {
            acumTime += Input.GetTouch(0).deltaTime;

            // Once the touch has been held for 0.01 s, JetpackUp runs every frame it stays down.
            // In Tutorial status, each such frame also finishes the sky collectable tutorial.
            if (acumTime >= holdTime)
            {
                playerjumper.JetpackUp();
                if (MoreMountains.InfiniteRunnerEngine.GameManager.Instance.Status == MoreMountains.InfiniteRunnerEngine.GameManager.GameStatus.Tutorial)
                {
                    Debug.Log("START SKY COLLECTABLE TUTORIAL");
                    skycollectable = GameObject.Find("SkyCollectables_ObjectPool").GetComponent<SkyCollectablesPooling>();
                    if (skycollectable != null)
                    {
                        skycollectable.FinishSkyCollectableTutorial();
                    }
                }              
            }

            // The release frame still calls JetpackUp before the pull-down runs and the timer
            // restarts.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                acumTime = 0;
                playerjumper.JetpackPullDown();
            }
        }
    }
}
