/*
 * Scales the player's Animator playback speed every frame from the movement state and speed
 * reported by the playerMovement component on the same GameObject. While accelerating, the speed
 * is twice the ratio of current to maximum velocity, kept between acceleratingSpeedMin and
 * acceleratingSpeedMax. While decaying, the speed is the plain ratio, kept between the decay
 * bounds. Every other state plays at normal speed 1. Start also raises EventManager.onTimerStart.
 */
using System;
using UnityEngine;

public class playerAnimationSpeedController : MonoBehaviour
{   
    [Header("Animation Speed Values")]

    [Tooltip("Max value = 2. Should be more than Accelerating Speed Min.")]
    public float acceleratingSpeedMax = 2f;

    [Tooltip("Min value = 0. Should be less than Accelerating Speed Max.")]
    public float acceleratingSpeedMin = .8f;

    [Tooltip("Max value = 1. Should be more than Decaying Speed Min.")]
    public float decayingSpeedMax = 1f;

    [Tooltip("Min value = 0. Should be less than Decaying Speed Max.")]
    public float decayingSpeedMin = .4f;
    private Animator playerAnimator;
    private playerMovement playerMovementScript;

    // Start is called before the first frame update
    void Start()
    {
        EventManager.onTimerStart();
        playerMovementScript = gameObject.GetComponent<playerMovement>();
        playerAnimator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        playerMovement.PlayerState playerState = playerMovementScript.GetPlayerState();
        Vector2 currentVelocity = playerMovementScript.GetCurrentVelocity();
        float maxPlayerVelocity = playerMovementScript.GetMaxPlayerVelocity();

        switch (playerState)
        {
            case playerMovement.PlayerState.Accelerating:
                // Example with max velocity 20: at speed 5 the ratio 0.25 doubles to 0.5 and is
                // raised to the 0.8 minimum; at 15 it gives 1.5; at 20 it gives 2.
                playerAnimator.speed = Math.Max(Math.Min(((currentVelocity.magnitude / maxPlayerVelocity) * 2), acceleratingSpeedMax), acceleratingSpeedMin);
                break;
            case playerMovement.PlayerState.Decay:
                // At speed 10 of 20 the ratio is 0.5; at speed 4 it is 0.2, which is raised to the
                // 0.4 minimum.
                playerAnimator.speed = Math.Max(Math.Min((currentVelocity.magnitude / maxPlayerVelocity), decayingSpeedMax), decayingSpeedMin);
                break;
            default:
                playerAnimator.speed = 1f;
                break;
        }

    }
}
