using UnityEngine;

/// <summary>
/// Handles running, jumping, jetpack flight with timed fuel, facing and shooting.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// The lifting force of the jetpack.
    /// </summary>
    public float thrust;

    /// <summary>
    /// The rigidbody assigned to the player/
    /// </summary>
    private Rigidbody2D rb;

    /// <summary>
    /// How fast the player moves horizontally when input is applied.
    /// </summary>
    public float moveSpeed;

    /// <summary>
    /// How high the player can jump at its peak.
    /// </summary>
    public float jumpHeight;

    /// <summary>
    /// Detection if player is on the ground.
    /// </summary>
    public bool isGrounded;

    /// <summary>
    /// Transforms both used for creating a square in front of the player, if the square detects a ground, then its considered isGrounded
    /// </summary>
    public Transform groundCheckOne, groundCheckTwo;

    /// <summary>
    /// Identify what is a ground based on the layermask assigned to it.
    /// </summary>
    public LayerMask whatIsGround;

    /// <summary>
    /// Countdown timer used for making sure that the player jetpack doesnt activate while jumping.
    /// </summary>
    public float jumpTimer;
    /// <summary>
    /// Start of jump timer
    /// </summary>
    public float startJumpTimer;
    /// <summary>
    /// Countdown timer used for amount of time the player has fuel for their jetpack.
    /// </summary>
    public float jetpackTimer;
    /// <summary>
    /// Start of jetpack timer.
    /// </summary>
    public float startJetpackTimer;
    /// <summary>
    /// Countdown timer is for when the player has bgun to charge up their jetpack again.
    /// </summary>
    public float rechargeTimer;
    /// <summary>
    /// Initial start up for timer.
    /// </summary>
    public float startRechargeTimer;

    /// <summary>
    /// Boolean to check if the jetpack is being used by the player.
    /// </summary>
    private bool jetpackActive;
    /// <summary>
    /// Boolean to check if player is jumping.
    /// </summary>
    private bool playerJumping;
    /// <summary>
    /// Boolean to detect which state the player is facing, true is facing right
    /// </summary>
    private bool faceRight;

    /// <summary>
    /// Projectile prefab for player to use.
    /// </summary>
    public GameObject projectile;
    /// <summary>
    /// Transform detection of where the bullet will come out on the player.
    /// </summary>
    public Transform firePoint;

    /// <summary>
    /// audio clip for when the player jumps
    /// </summary>
    public AudioClip jumpSounds;
    /// <summary>
    /// audio clip for when the player shoots
    /// </summary>
    public AudioClip lazerSounds;
    /// <summary>
    /// Main sound system handler
    /// </summary>
    public AudioSource audio;

    /// <summary>
    /// Sets up initial values of player
    /// </summary>
    void Start()
    {
        // The timers start full here; VitalsManager reads startJetpackTimer as the fuel maximum.
        rb = GetComponent<Rigidbody2D>();
        jumpTimer = startJumpTimer;
        jetpackTimer = startJetpackTimer;
        rechargeTimer = startRechargeTimer;
        faceRight = true;
        // Replaces any AudioSource set in the Inspector with the one on this object.
        audio = GetComponent<AudioSource>();

    }

    /// <summary>
    /// Update for player movement and basic mechanics.
    /// </summary>
    private void Update()
    {
        // creates a square for detection of a ground working behind player, helps at initial jumps.
        isGrounded = Physics2D.OverlapArea(groundCheckOne.position, groundCheckTwo.position, whatIsGround);
        // assigns direction to variable dir
        float dir = Input.GetAxisRaw("Horizontal");
        // horizontal velocity is equal to the players direction in x axis, * moveSpeed, while keeping velocity.y as it is.
        rb.velocity = new Vector2(dir * moveSpeed, rb.velocity.y);

        // if the direction is right, and the state of direction is not facing right, then player will flip to face that way
        if (dir > 0f && !faceRight)
        {
            // Flipping only on a change of sign keeps the fire point turned the way the player
            // runs, so shots go that way.
            Flip();
        }
        // if the direction is left, and player is facing right, it will then flip.
        // state of change to give appropriate fire direction.
        else if (dir < 0f && faceRight)
        {
            Flip();
        }

        // if statement to apply a simple jump force to player, only when hes grounded.
        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            // Replaces the whole velocity, so horizontal speed is zero this frame until the next
            // Update sets it again.
            rb.velocity = Vector2.up * jumpHeight;
            // jump sounds when player is in air.
            AudioController(jumpSounds);
        }

        // if the player is holding the jump button and NOT grounded, as well as the jump timer is below 0 then
        // the player doesnt have valid jump heights
        // jetpack becomes active and will apply a force upwards until the key is released.
        if (Input.GetButton("Jump") && !isGrounded && jumpTimer <= 0 && jetpackTimer > 0f)
        {
            // Three conditions gate thrust: airborne, the jump delay used up, and fuel left. The
            // delay keeps a plain jump from firing the jetpack at once.
            rb.AddForce(new Vector2(0, thrust));
        }

        // if the player is in air and not grounded, and is jumping, jetpack timer is lowered by the rate.deltatime while fuel lasts/
        if (!isGrounded && Input.GetButton("Jump") && jumpTimer <= 0f && jetpackTimer > 0f)
        {
            // jetpack is active while player still jumpings
            
            jetpackTimer -= Time.deltaTime;
        }

        // if the player is grounded and recharge timer above 0, lower timer
        if (isGrounded && rechargeTimer > 0)
        {
            // Refill waits until the player has stood on ground for startRechargeTimer seconds.
            rechargeTimer -= Time.deltaTime;
        }
        // if the player is NOT grounded, recharge timer is set to beginning state
        else if (!isGrounded)
        {
            // Any time in the air restarts the refill wait.
            rechargeTimer = startRechargeTimer;
        }

        // if recharge timer is below 0, and the jetpack timer is below its start, then jetpack will recharge until its full.
        if (rechargeTimer <= 0 && jetpackTimer < startJetpackTimer)
        {
            // Refill runs at one second of fuel per second and can pass startJetpackTimer by up to
            // one frame's deltaTime.
            jetpackTimer += Time.deltaTime;
        }

        // if the player is NOT grounded, jump timer is lowered, in other words, player cant jump while in the air.
        if (!isGrounded)
        {
            // Counts below zero while airborne; once it reaches zero, holding Jump turns on the
            // jetpack.
            jumpTimer -= Time.deltaTime;
        }
        // otherwise jump timer is most times set to beginning state, meaning jump reset is on
        else
        {
            // Being grounded resets the delay, so every jump starts the countdown again.
            jumpTimer = startJumpTimer;
        }

        // if left click/fire1 hit then fire bullet
        if (Input.GetButtonDown("Fire1"))
        {
            // shine sounds when shooting.
            AudioController(lazerSounds);
            // Sound is played before the projectile spawns, both in the same frame.
            ShootPrimary();
        }
    }

    /// <summary>
    /// function for when the player will shoot a projectile.
    /// </summary>
    private void ShootPrimary()
    {
        // The projectile flies along firePoint's right, which Flip turns to match facing.
        Instantiate(projectile, firePoint.position, firePoint.rotation);
    }

    /// <summary>
    /// Will change the state of the players facing direction, flips the player as well.
    /// </summary>
    void Flip()
    {
        // The flag and the rotation must change together for the direction checks in Update to
        // stay right.
        faceRight = !faceRight;
        transform.Rotate(0f, 180, 0f);
    }

    /// <summary>
    /// function that contains logic to determine what kind of sounds to play when an action happens with player.
    /// </summary>
    /// <param name="clip">Variable that is targetted by function when calling function.</param>
    void AudioController(AudioClip clip)
    {
        // Only one clip plays at a time; a new call cuts off the current sound.
        audio.clip = clip;
        audio.Play();
    }

}
