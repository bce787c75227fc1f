/*
 * Drives a 2D player by keeping its own horizontal velocity in currentVelocity and writing only
 * the x part to the Rigidbody2D, leaving vertical motion to physics, jump impulses and gravity.
 * Collision and trigger callbacks set the flags grounded, railingBoost, hitObstacle and
 * lampPostEject. DetermineVelocity reads these flags each frame to choose how velocity changes.
 * Lamp post and obstacle effects end through Invoke timers that clear their flags. Update turns
 * the result into a PlayerState, whose enum value goes to the Animator. Public getters let other
 * components read the state and speeds.
 */
using System;
using UnityEngine;
using TMPro;

public class playerMovement : MonoBehaviour
{

    private Rigidbody2D playerRigidbody;
    private Animator playerAnimator;

    [Header("Basic Movement Values")]
    public float maxPlayerVelocity = 20f;
    public float acceleration = 5f;
    public float brakingDeceleration = 7f;
    public float naturalDeceleration = 1f;
    public float jumpHeight = 10f;

    [Header("Railing Values")]
    public float maxRailingVelocity = 40f;
    public float railingAcceleration = 20f;

    [Header("Lamp Post Values")]
    public float lampPostEjectSpeed = 40f;
    public float lampPostEjectDuration = 2f;
    public float lampPostEjectDelay = 2f;
    public float lampPostEjectHeight = 10f;

    [Header("Obstacle Collision Values")]
    public float obstacleKnockbackStrength = 4f;
    public int obstacleKnockbackDuration = 2;

    [Header("Misc Values")]
    public float benchJumpHeight = 10f;
    
    /// <summary>
    /// Every branch below adds only horizontal vectors, so its y part stays 0.
    /// </summary>
    private Vector2 currentVelocity = new Vector2(0f, 0f);
    private Vector2 direction;
    /// <summary>
    /// A unit x vector fixed by SetCurrentInteractionDirection when a railing, obstacle or lamp
    /// post is met; it sets the railing push, knockback side and lamp post offset and launch.
    /// </summary>
    private Vector2 currentInteractionDirection;

    private Vector2 currentMovementDirection = new Vector2(0f, 0f);

    private bool facingRight = true;
    private int stillCounter;
    private bool railingBoost;
    private bool grounded;

    /// <summary>
    /// Set by a jump or bench bounce and cleared once vertical speed drops to 0 or below, so
    /// holding Space cannot jump again while still rising.
    /// </summary>
    private bool jumpBlock;
    private bool lampPostEject;
    private bool hitObstacle;
    /// <summary>
    /// Saved in Start so the ejection can restore gravity after a lamp post sets it to 0.
    /// </summary>
    private float playerGravity;

    [SerializeField]
    private AudioClip ObstacleSound;
    
    [SerializeField]
    private AudioClip BenchSound;
    
    private PlayerState playerState;

    // Start is called before the first frame update
    void Start()
    {
        playerRigidbody = gameObject.GetComponent<Rigidbody2D>();
        playerAnimator = gameObject.GetComponent<Animator>();
        playerGravity = playerRigidbody.gravityScale;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs first so the facing flip below uses this frame's velocity.
        DetermineVelocity();

        currentMovementDirection = currentVelocity.normalized;

        // if player is moving in the opposite direction that they're facing, or vice versa
        if ((currentVelocity.x < 0 && facingRight == true) || (currentVelocity.x > 0 && facingRight == false))
        {
            // switch flipped variable
            facingRight = !facingRight;

            // x axis only being flipped
            transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
        }

        if (playerRigidbody.velocity.y <= 0) {
            jumpBlock = false;
        }

        if (Input.GetKey(KeyCode.Space))
        {
            // A jump also needs pauseMenu.InputBlock to be 0 or less.
            if (grounded && !jumpBlock && !lampPostEject && pauseMenu.InputBlock <= 0)
            {
                Jump();
            }
        }

        // Vertical motion beyond 0.1 overrides the state chosen in DetermineVelocity; within ±0.1
        // the horizontal state stands.
        if ((Math.Abs(playerRigidbody.velocity.y) > .1) && playerRigidbody.velocity.y > 0)
        {
            playerState = PlayerState.Jumping;
        }
        else if ((Math.Abs(playerRigidbody.velocity.y) > .1) && playerRigidbody.velocity.y < 0)
        {
            playerState = PlayerState.Falling;
        }


        // The enum's position is sent, Still = 0 through Falling = 8, so reordering PlayerState
        // changes what the Animator receives.
        playerAnimator.SetInteger("animationState", System.Convert.ToInt32(playerState));
    }

    /// <summary>
    /// Branch order sets priority: railing, then lamp post, then obstacle, then input. Normalize
    /// turns axis input into -1, 0 or 1, so input strength does not matter.
    /// </summary>
    private void DetermineVelocity()
    {
        // WASD input values
        float horizontalMovement = Input.GetAxis("Horizontal");

        // set the movement direction to correspond with A and D input
        direction = new Vector2(horizontalMovement, 0f);

        // normalised (any given vector has a magnitude of 1)
        direction.Normalize();

        if (railingBoost)
        {
            // The push ignores input and keeps acting until the railing is left, capped at
            // maxRailingVelocity (40 by default, against 20 on foot).
            currentVelocity += currentInteractionDirection * railingAcceleration * Time.deltaTime;

            playerState = PlayerState.OnRailing;

            stillCounter = 0;

            if (currentVelocity.magnitude > maxRailingVelocity)
            {
                currentVelocity.Normalize();

                currentVelocity *= maxRailingVelocity;
            }
        }
        else if (lampPostEject)
        {
            // Velocity is left alone here; the trigger zeroes it and EjectFromLampPostStart later
            // sets it.
            playerState = PlayerState.OnLampPost;

            stillCounter = 0;
        }
        else if (hitObstacle)
        {
            // Velocity is not changed, and the write below is skipped, so the knockback impulse
            // plays out under physics.
            playerState = PlayerState.HitObstacle;
        }
        else if (((direction.x > 0) && (currentVelocity.x >= 0)) || ((direction.x < 0) && (currentVelocity.x <= 0)))
        {
            // Input matches the motion or the player is at rest. At 5 units/s² the player reaches
            // the 20 cap after 4 seconds of holding.
            currentVelocity += direction * acceleration * Time.deltaTime;
        
            playerState = PlayerState.Accelerating;
            stillCounter = 0;
            if (currentVelocity.magnitude > maxPlayerVelocity)
            {
                currentVelocity.Normalize();

                currentVelocity *= maxPlayerVelocity;
            }
        }
        else if (((direction.x > 0) && (currentVelocity.x < 0)) || ((direction.x < 0) && (currentVelocity.x > 0)))
        {
            // Input opposes the motion, so speed falls at 7 units/s² and can pass through 0 into
            // the new direction.
            currentVelocity += direction * brakingDeceleration * Time.deltaTime;

            playerState = PlayerState.Braking;
        }
        else 
        {
            Vector2 currentVelocityDirection = new Vector2(0, 0);

            if (currentVelocity.x > 0)
            {
                currentVelocityDirection.x = 1;
            } 
            else if (currentVelocity.x < 0)
            {
                currentVelocityDirection.x = -1;
            }

            // No input: speed shrinks by 1 unit/s² toward 0. Below 0.05 it snaps to 0 and the
            // state becomes Still, so it does not wobble around zero.
            currentVelocity += (-1) * currentVelocityDirection * naturalDeceleration * Time.deltaTime;

            playerState = PlayerState.Decay;

            if (currentVelocity.magnitude < .05f && currentVelocity.magnitude > -.05f)
            {
                currentVelocity = Vector2.zero;
                playerState = PlayerState.Still;
            }
        }
        
        if (!hitObstacle)
        {
            playerRigidbody.velocity = new Vector2(currentVelocity.x, playerRigidbody.velocity.y); 
        }
    }

    /// <summary>
    /// grounded is cleared at once so the player cannot jump again before leaving the ground's
    /// collision.
    /// </summary>
    private void Jump()
    {
        playerRigidbody.AddForce(transform.up * jumpHeight, ForceMode2D.Impulse);
        grounded = false;
        jumpBlock = true;
    }

    /// <summary>
    /// Places the player at the centre of the lamp post's PolygonCollider2D bounds, shifted 0.5
    /// toward the interaction direction and 1.9 down; the lamp post must have that collider.
    /// </summary>
    private void alignWithLampPost(GameObject lampPost)
    {
        float horizontalAdjustment;
        float verticalAdjustment = -1.9f;

        if (currentInteractionDirection.x > 0)
        {
            horizontalAdjustment = .5f;
        }
        else 
        {
            horizontalAdjustment = -.5f;
        }

        Vector2 lampPostCollider = lampPost.GetComponent<PolygonCollider2D>().bounds.center;

        gameObject.transform.position = lampPostCollider + new Vector2(horizontalAdjustment, verticalAdjustment);
    }

    /// <summary>
    /// Launches at lampPostEjectSpeed with an upward impulse and restored gravity. lampPostEject
    /// stays true for lampPostEjectDuration, so DetermineVelocity leaves the 40 speed unchanged
    /// until EjectFromLampPostEnd. After that the normal branches apply, and holding the same
    /// direction clamps it to maxPlayerVelocity.
    /// </summary>
    private void EjectFromLampPostStart()
    {
        currentVelocity = currentInteractionDirection * lampPostEjectSpeed;
        playerRigidbody.gravityScale = playerGravity;

        playerRigidbody.AddForce(transform.up * lampPostEjectHeight, ForceMode2D.Impulse);
        
        Invoke("EjectFromLampPostEnd", lampPostEjectDuration);
    }
    private void EjectFromLampPostEnd()
    {   
        lampPostEject = false;
    }

    /// <summary>
    /// Stops the player, then applies a small upward impulse and a push away from the interaction
    /// direction. hitObstacle blocks horizontal control for obstacleKnockbackDuration seconds.
    /// </summary>
    private void HitObstacleStart()
    {
        float jumpPower = 2f;

        SoundFXManager.Instance.PlaySound(ObstacleSound, transform, 1f);

        hitObstacle = true;

        currentVelocity = Vector2.zero;

        playerRigidbody.velocity = currentVelocity;

        playerRigidbody.AddForce(transform.up * jumpPower, ForceMode2D.Impulse);

        playerRigidbody.AddForce(-1 * currentInteractionDirection * obstacleKnockbackStrength, ForceMode2D.Impulse);
        
        Invoke("HitObstacleEnd", obstacleKnockbackDuration);
    }

    private void HitObstacleEnd()
    {
        hitObstacle = false;
    }

    /// <summary>
    /// Railing and bench contacts count only when landing from the air. The vertical speed is
    /// truncated to one decimal, so a rise of 0.09 still reads as 0.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Ground")
        {
            grounded = true;
        }

        // player railing entry
        if (collision.gameObject.tag == "Railing" && Math.Truncate(10 * playerRigidbody.velocity.y) / 10 <= 0 && grounded == false)
        {
            SetCurrentInteractionDirection();
            grounded = true;
            railingBoost = true;
        }

        if (collision.gameObject.tag == "Obstacle")
        {
            SetCurrentInteractionDirection();
            HitObstacleStart();
        }

        if (collision.gameObject.tag == "Bench" && Math.Truncate(10 * playerRigidbody.velocity.y) / 10 <= 0 && grounded == false)
        {
            // Vertical speed is reset before the impulse, so each bounce reaches the same height
            // however fast the player fell.
            playerRigidbody.velocity = new Vector2(playerRigidbody.velocity.x, 0);
            playerRigidbody.AddForce(transform.up * benchJumpHeight, ForceMode2D.Impulse);
            grounded = false;
            jumpBlock = true;
        }
    }

    /// <summary>
    /// Touching a Wall zeroes velocity on each contact callback, though input can rebuild it in the
    /// next Update. Staying on a railing keeps the earlier interaction direction.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            currentVelocity = Vector2.zero;
        }

        if (collision.gameObject.tag == "Ground")
        {
            grounded = true;
        }

        // player railing entry
        else if (collision.gameObject.tag == "Railing" && Math.Truncate(10 * playerRigidbody.velocity.y) / 10 <= 0 && grounded == false)
        {
            grounded = true;
            railingBoost = true;
        }
    }

    /// <summary>
    /// Leaving a railing ends the boost, but currentVelocity keeps its railing speed, which then
    /// decays or is clamped.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            grounded = false;
        }
        else if (collision.gameObject.tag == "Railing")
        {
            railingBoost = false;
            grounded = false;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The !lampPostEject check stops a second lamp post from starting while an ejection is
        // still running.
        if (collision.gameObject.tag == "Lamp Post" && !lampPostEject)
        {
            SetCurrentInteractionDirection();

            alignWithLampPost(collision.gameObject);

            lampPostEject = true;

            currentVelocity = Vector2.zero;

            playerRigidbody.velocity = Vector2.zero;

            // Zero gravity holds the player in place during the lampPostEjectDelay pause.
            playerRigidbody.gravityScale = 0f;

            Invoke("EjectFromLampPostStart", lampPostEjectDelay);
        }
    }

    public PlayerState GetPlayerState()
    {
        return playerState;
    }

    public Vector2 GetCurrentVelocity()
    {
            return currentVelocity;
    }

    public float GetMaxPlayerVelocity()
    {
        return maxPlayerVelocity;
    }

    public float GetMaxRailingVelocity()
    {
        return maxRailingVelocity;
    }

    /// <summary>
    /// Zero horizontal speed counts as moving right.
    /// </summary>
    private void SetCurrentInteractionDirection()
    {
        if (currentVelocity.x >= 0)
        {
            currentInteractionDirection = new Vector2(1, 0f);
        }
        else 
        {
            currentInteractionDirection = new Vector2(-1, 0f);
        }
    }

    public enum PlayerState
    {
        Still,
        Accelerating,
        Braking,
        Decay,
        OnRailing,
        OnLampPost,
        HitObstacle,
        Jumping,
        Falling
    }
}
