/*
 * Moves a 2D character vertically by setting its Rigidbody2D velocity directly: it handles a
 * grounded jump, a forced descent that slides or rolls, a flight takeoff, and jetpack nudges. Jump
 * starts a coroutine that follows the rise and waits for landing before switching the colliders
 * back to running. Descent cancels that coroutine and pushes the body down instead. A static
 * State, shared by every Jumper, blocks descent while rolling and marks the flight phases.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.InfiniteRunnerEngine;


/// <summary>
/// This component will allow a character to jump when an appropriate input's registered
/// </summary>
public class Jumper : MonoBehaviour
{ 
    /// <summary>
    /// Static, so every Jumper reads and writes the same value; Start resets it to RUNNING.
    /// </summary>
    public static PlayerState State;
    public float JumpForce = 20f;
    /// <summary>
    /// Used as a flag: it becomes 0 after a jump and goes back to 1 in Update on any frame the
    /// character touches ground.
    /// </summary>
    public int NumberOfJumpsAllowed = 1;
    public float JumpReleaseSpeed = 10;
    public float upforce = 100f;
    public float CooldownBetweenJumps;
    public bool JumpsAllowedWhenGroundedOnly;
    public int _numberOfJumpsLeft;
    protected bool _jumping;
    protected float _lastJumpTime;
    IEnumerator jumpcoroutine;
    IEnumerator flycoroutine;
    private Rigidbody2D _rigidbodyInterface;

    private void Awake()
    {
        _rigidbodyInterface = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        State = PlayerState.RUNNING;
    }

    private void Update()
    {
        // Runs every frame, so landing at once refills the single jump and clears the jumping
        // flag.
        if(GetComponent<PlayableCharacter>().IsTouchingGround)
        {
            NumberOfJumpsAllowed = 1;
            _jumping = false;
        }
    }

    public void Jump()
    {
        if (NumberOfJumpsAllowed == 1 && GetComponent<PlayableCharacter>().IsTouchingGround)
        {
            NumberOfJumpsAllowed = 0;
            this._rigidbodyInterface.velocity = Vector2.up * JumpForce;
            _jumping = true;
            PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().EnableJumping();
            // The field holds at most one DescentSlow, so a second Jump while one runs starts
            // nothing new.
            if (jumpcoroutine == null)
            {
                jumpcoroutine = DescentSlow();
                StartCoroutine(jumpcoroutine);
            }
        }
    }

    public void Descent()
    {
        if (jumpcoroutine != null)
        {
            StopCoroutine(jumpcoroutine);
            jumpcoroutine = null;
        }
        // This still runs when no jump coroutine was active, so a descent can also start from the
        // ground.
        StartCoroutine(DescentNow());
    }

    IEnumerator DescentNow()
    {
        if (State != PlayerState.ROLLING)
        {
            if (this.GetComponent<PlayableCharacter>().IsTouchingGround)
            {
                PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().EnableSliding();
                yield return null;
            }
            else if (!this.GetComponent<PlayableCharacter>().IsTouchingGround)
            {
                PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().EnableRolling();

                // Each frame sets the velocity to JumpForce downward until it falls below -20.
                // With JumpForce 20, velocity becomes exactly -20, so the loop ends once gravity
                // adds any further speed.
                while (this._rigidbodyInterface.velocity.y > -20f)
                {
                    this._rigidbodyInterface.velocity = Vector3.down * JumpForce;

                    yield return null;
                }
            }
            if (jumpcoroutine != null)
            {
                StopCoroutine(jumpcoroutine);
                jumpcoroutine = null;
            }
        }
    }


    public virtual IEnumerator DescentSlow()
    {
        // While the body rises, each frame writes back its own x and y velocity and then yields,
        // so this loop ends once it starts falling.
        while (this._rigidbodyInterface.velocity.y > 0f)
        {
            Vector2 newGravity = Vector2.up * this._rigidbodyInterface.velocity.y;
            this._rigidbodyInterface.velocity = new Vector2(this._rigidbodyInterface.velocity.x, newGravity.y);
                yield return 0;
        }

        // Holds the running colliders back until landing; a Descent call can stop this coroutine
        // first.
        while (!this.GetComponent<PlayableCharacter>().IsTouchingGround)
        {
            Debug.Log("Waiting For Player To Touch Ground!!");
            yield return null;
        }

        PlayableCharacter.pcinstance.GetComponentInChildren<SwitchColliders>().EnableRunning();
        if (jumpcoroutine != null)
        {
            StopCoroutine(jumpcoroutine);
            jumpcoroutine = null;
        }
    }

    public void FlyStart()
    {
        State = PlayerState.STARTENDFLYING;
        if (flycoroutine == null)
        {
            flycoroutine = Flytakeoff();
            StartCoroutine(flycoroutine);
         }
        PlayableCharacter.pcinstance.GetComponent<CharacterReborn>().Characterblinking();
    }

    IEnumerator Flytakeoff()
    {
        _rigidbodyInterface.velocity = Vector3.zero;
        // Climbs at JumpForce each frame until the position goes above y = 3, then switches State
        // to FLYING.
        while (this.GetComponent<Transform>().position.y <= 3)
        {
            this._rigidbodyInterface.velocity = Vector3.up * JumpForce;

            yield return null;
        }

        State = PlayerState.FLYING;
        if (flycoroutine != null)
        {
            StopCoroutine(flycoroutine);
            flycoroutine = null;
        }
    }

    public void FlyStop()
    {
        _rigidbodyInterface.velocity = Vector3.zero;
        // ROLLING makes DescentNow do nothing until State is set again by Start or FlyStart in
        // this class.
        State = PlayerState.ROLLING;
        if (flycoroutine != null)
        {
            StopCoroutine(flycoroutine);
            flycoroutine = null;
        }

    }


    public void JetpackUp()
    {
        _rigidbodyInterface.velocity = Vector3.zero;
        // Sets a fixed upward speed of half JumpForce, for example 20 gives 10.
        _rigidbodyInterface.velocity = (Vector3.up * JumpForce) / 2f;
    }

    public void JetpackDown()
    {
        
        _rigidbodyInterface.velocity = Vector3.zero;
         // Zeroes velocity first, so the only downward motion comes from this small force plus
         // gravity.
         _rigidbodyInterface.AddForce(new Vector3(0f, -2f, 0f));
    }

    public void JetpackPullDown()
    {
        
        _rigidbodyInterface.velocity = Vector3.zero;
        // Scaled by the frame time, for example 2 × 0.016 gives an upward force of about 0.032.
        _rigidbodyInterface.AddForce(new Vector3(0f, 2f * Time.smoothDeltaTime, 0f));
    }
}
