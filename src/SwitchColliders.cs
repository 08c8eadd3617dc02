/*
 * Drives the player's presentation from the shared Jumper.State. Its public methods switch the
 * state (unless the player is flying), pick and play a matching animation clip, toggle the dust
 * particle and play a sound effect. Two other methods reshape the player's CapsuleCollider2D
 * between a short, low shape and a tall one. Clip choice combines the state with the main and
 * active powerups in GameLogicController and the upgrade levels in UpgradePowerUps. Because
 * UpdateAnimator reads Jumper.State, each state setter assigns the state before calling it.
 */
using UnityEngine;

public class SwitchColliders : MonoBehaviour
{
    private GameObject player;
    public GameObject DustParticle;
    /// <summary>
    /// Animator on this object, replayed by UpdateAnimator whenever the state is refreshed.
    /// </summary>
    private Animator playeranimator;
    private PlaySoundEffects playsoundeffects;
    private float YOffset;
    private float YSize;

    void Start()
    {
        // Expects this object to sit two levels below the player. The collider edited below
        // belongs to that grandparent.
        player = transform.parent.transform.parent.gameObject;
        playeranimator = GetComponent<Animator>();
        playsoundeffects = GameObject.Find("OtherSounds").GetComponent<PlaySoundEffects>();
    }

    /// <summary>
    /// Shrinks the player's capsule to height 1.06 with its centre offset at -0.8, keeping the
    /// existing width and horizontal offset. The values are fixed, so repeated calls give the same
    /// shape.
    /// </summary>
    public void SwitchToCircleColldier()
    {
        if (player != null)
        {
            YSize = player.GetComponent<CapsuleCollider2D>().size.y;
            YSize = 1.06f;
            YOffset = player.GetComponent<CapsuleCollider2D>().offset.y;
            YOffset = -0.8f;
            player.GetComponent<CapsuleCollider2D>().size = new Vector2(player.GetComponent<CapsuleCollider2D>().size.x, YSize);
            player.GetComponent<CapsuleCollider2D>().offset = new Vector2(player.GetComponent<CapsuleCollider2D>().offset.x, YOffset);
        }
    }

    /// <summary>
    /// Restores the tall shape with height 2.74 and offset 0.05, again keeping width and horizontal
    /// offset. It undoes SwitchToCircleColldier.
    /// </summary>
    public void SwitchToCapsuleColldier()
    {
        if (player != null)
        {
            YSize = player.GetComponent<CapsuleCollider2D>().size.y;
            YSize = 2.74f;
            YOffset = player.GetComponent<CapsuleCollider2D>().offset.y;
            YOffset = 0.05f;
            player.GetComponent<CapsuleCollider2D>().size = new Vector2(player.GetComponent<CapsuleCollider2D>().size.x, YSize);
            player.GetComponent<CapsuleCollider2D>().offset = new Vector2(player.GetComponent<CapsuleCollider2D>().offset.x, YOffset);
        }
    }

    /// <summary>
    /// Plays the chosen clip immediately. Combinations with no matching case play nothing, so the
    /// current clip keeps running.
    /// </summary>
    public void UpdateAnimator()
    {
        // While flying or starting or ending flight, the jetpack level picks the clip. Level 1
        // plays the flybag clip; levels 2 and 3 share the jetpack clip; any other level plays
        // nothing.
        if (Jumper.State == PlayerState.FLYING || Jumper.State == PlayerState.STARTENDFLYING)
        {
            switch (UpgradePowerUps.powerupstep4)
            {
                case 1:
                    playeranimator.Play("Chintu_Flybag");
                    break;
                case 2:
                    playeranimator.Play("Chintu_Jetpack");
                    break;
                case 3:
                    playeranimator.Play("Chintu_Jetpack");
                    break;
            }
        }
        // Jumping only distinguishes the skateboard powerup from all others.
        if (Jumper.State == PlayerState.JUMPING)
        {
            if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Skateboard)
            {
                playeranimator.Play("chintu_jump_skateboard");
            }
            else
            {
                playeranimator.Play("chintu_Jump");
            }
        }
        // Running branches first on the main powerup (Magnet versus None or Multiplier), then on
        // the active one. The two branches differ only in the clip for no active powerup, Specs or
        // Shield. Any other main powerup plays nothing here.
        if (Jumper.State == PlayerState.RUNNING)
        {
            if (GameLogicController.instance.mainpowerup == GameLogicController.MainPowerUp.Magnet)
            {
                if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.None || GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Specs || GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Shield)
                {
                    playeranimator.Play("chintu_run_powerup");
                }
                else if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Skateboard)
                {
                    // The skateboard level picks the ride. Level 0 plays the plain run, 1 the
                    // skateboard, 2 the rolling shoes and 3 the scooter.
                    switch (UpgradePowerUps.powerupstep2)
                    {
                        case 0:
                            playeranimator.Play("chintu_run");
                            break;
                        case 1:
                            playeranimator.Play("chintu_run_skateboard");
                            break;
                        case 2:
                            playeranimator.Play("Chintu_Rollingshoes");
                            break;
                        case 3:
                            playeranimator.Play("Chintu_Scooter");
                            break;
                    }
                }
                else if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Jetpack)
                {
                    // A jetpack active while running uses the same level mapping as flying. Level
                    // 0 falls back to the jump clip.
                    switch (UpgradePowerUps.powerupstep4)
                    {
                        case 0:
                            playeranimator.Play("chintu_Jump");
                            Debug.Log("JUMPING");
                            break;
                        case 1:
                            playeranimator.Play("Chintu_Flybag");
                            break;
                        case 2:
                            playeranimator.Play("Chintu_Jetpack");
                            break;
                        case 3:
                            playeranimator.Play("Chintu_Jetpack");
                            break;
                    }
                }
            }
            else if (GameLogicController.instance.mainpowerup == GameLogicController.MainPowerUp.None || GameLogicController.instance.mainpowerup == GameLogicController.MainPowerUp.Multiplier)
            {
                if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.None || GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Specs || GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Shield)
                {
                    playeranimator.Play("chintu_run");
                }
                else if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Skateboard)
                {
                    switch (UpgradePowerUps.powerupstep2)
                    {
                        case 0:
                            playeranimator.Play("chintu_run");
                            break;
                        case 1:
                            playeranimator.Play("chintu_run_skateboard");
                            break;
                        case 2:
                            playeranimator.Play("Chintu_Rollingshoes");
                            break;
                        case 3:
                            playeranimator.Play("Chintu_Scooter");
                            break;
                    }
                }
                else if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Jetpack)
                {
                    switch (UpgradePowerUps.powerupstep4)
                    {
                        case 0:
                            playeranimator.Play("chintu_Jump");
                            Debug.Log("JUMPING");
                            break;
                        case 1:
                            playeranimator.Play("Chintu_Flybag");
                            break;
                        case 2:
                            playeranimator.Play("Chintu_Jetpack");
                            break;
                        case 3:
                            playeranimator.Play("Chintu_Jetpack");
                            break;
                    }
                }
            }
        }
        if (Jumper.State == PlayerState.ROLLING)
        {
            playeranimator.Play("chintu_Roll");
        }
        // Sliding on a level-3 skateboard uses the scooter slide clip. Every other slide uses the
        // plain sliding clip.
        if(Jumper.State==PlayerState.SLIDING && Jumper.State != PlayerState.JUMPING)
        {
            if (GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Skateboard)
            {
                if (UpgradePowerUps.powerupstep2 == 3)
                {
                    playeranimator.Play("Chintu_Scooterslide");
                }
                else
                {
                    playeranimator.Play("chintu_sliding");
                }
            }
            else
            {
                playeranimator.Play("chintu_sliding");
            }
        }
    }

    /// <summary>
    /// While flying, the state is kept and only the clip is refreshed. Otherwise the state becomes
    /// JUMPING, the clip changes and the dust stops if it was showing. The sound plays in every
    /// case, even when player is missing.
    /// </summary>
    public void EnableJumping()
    {
        if (player != null)
        {
            if (Jumper.State != PlayerState.FLYING)
            {
                Jumper.State = PlayerState.JUMPING;
                UpdateAnimator();
                if (DustParticle.activeSelf)
                {
                    DustParticle.GetComponent<ParticleSystem>().Stop();
                    DustParticle.SetActive(false);
                }
            }
            else if(Jumper.State==PlayerState.FLYING)
            {
                UpdateAnimator();
            }
        }
        playsoundeffects.PlaySFX(0,false);
    }

    /// <summary>
    /// Mirrors EnableJumping, but running switches the dust effect on and restarts it instead of
    /// stopping it. No sound is played.
    /// </summary>
    public void EnableRunning()
    {
        if (player != null)
        {
            if (Jumper.State != PlayerState.FLYING)
            {
                Jumper.State = PlayerState.RUNNING;
                UpdateAnimator();
                if (!DustParticle.activeSelf)
                {
                    DustParticle.SetActive(true);
                    DustParticle.GetComponent<ParticleSystem>().Play();
                }
            }
            else if(Jumper.State==PlayerState.FLYING)
            {
                UpdateAnimator();
            }
        }
    }

    /// <summary>
    /// Same pattern as EnableJumping, with the ROLLING state and its own sound index.
    /// </summary>
    public void EnableRolling()
    {
        if (player != null)
        {
            if (Jumper.State != PlayerState.FLYING)
            {
                Jumper.State = PlayerState.ROLLING;
                UpdateAnimator();
                if (DustParticle.activeSelf)
                {
                    DustParticle.GetComponent<ParticleSystem>().Stop();
                    DustParticle.SetActive(false);
                }
            }
            else if(Jumper.State == PlayerState.FLYING)
            {
                UpdateAnimator();
            }
        }
        playsoundeffects.PlaySFX(12,false);
    }

    /// <summary>
    /// A slide requested mid-jump leaves the state and clip unchanged. It still stops the dust and
    /// plays the sound.
    /// </summary>
    public void EnableSliding()
    {
        if (player != null)
        {
            if (Jumper.State != PlayerState.FLYING)
            {
                if (Jumper.State != PlayerState.JUMPING)
                {
                    Jumper.State = PlayerState.SLIDING;
                    UpdateAnimator();
                }
                if (DustParticle.activeSelf)
                {
                    DustParticle.GetComponent<ParticleSystem>().Stop();
                    DustParticle.SetActive(false);
                }
            }
            else if(Jumper.State==PlayerState.FLYING)
            {
                UpdateAnimator();
            }
        }
        playsoundeffects.PlaySFX(8,false);
    }

    /// <summary>
    /// Never sets FLYING itself. It acts only when another component already has, refreshing the
    /// clip and stopping the dust.
    /// </summary>
    public void EnableFlying()
    {
        if (player != null)
        {
            if (Jumper.State == PlayerState.FLYING)
            {
                UpdateAnimator();
                if (DustParticle.activeSelf)
                {
                    DustParticle.GetComponent<ParticleSystem>().Stop();
                    DustParticle.SetActive(false);
                }
            }
        }
    }
}
