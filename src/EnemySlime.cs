using UnityEngine;

/// <summary>
/// Patrols by setting horizontal velocity each frame and turns around when the wall feeler touches
/// ground or the ground feeler finds none, so it walks back and forth between walls and ledges.
/// </summary>
public class EnemySlime : MonoBehaviour
{
    /// <summary>
    /// speed of enemy
    /// </summary>
    public float speed;
    /// <summary>
    /// rigidbody of enemy
    /// </summary>
    private Rigidbody2D rb;
    /// <summary>
    /// transform for feeler for change in direction
    /// </summary>
    public Transform groundSense;
    /// <summary>
    /// transform for feeler for change in direction
    /// </summary>
    public Transform wallSense;
    /// <summary>
    /// Small check for direction
    /// </summary>
    private bool wallTurn;
    /// <summary>
    /// Small check for direction
    /// </summary>
    private bool groundTurn;
    /// <summary>
    /// small check for direction
    /// </summary>
    private bool facingRight;
    /// <summary>
    /// Identifies what is classified as ground
    /// </summary>
    public LayerMask whatIsGround;

    /// <summary>
    /// initialise enemy slimes components, allows for turning around
    /// </summary>
    private void Start()
    {
        // identifies rigibody component
        rb = GetComponent<Rigidbody2D>();
        // Sets up, indicates right, states true so initial direction is right.
        facingRight = true;
    }

    void Update()
    {
        // creates detection circle at side of enemy and areas around it.
        wallTurn = Physics2D.OverlapCircle(wallSense.position, .01f, whatIsGround);
        // Negated so an empty spot under the feeler, a ledge ahead, means turn.
        groundTurn = !Physics2D.OverlapCircle(groundSense.position, .01f, whatIsGround);
        // if statement based on state of facing right, if its true, force is applied to right direction
        if (facingRight)
        {
            // Only x is overwritten; y is kept so gravity still acts.
            rb.velocity = new Vector2(speed, rb.velocity.y);
        }
        // if facing right is false, force is applied to left direction
        else
        {
            rb.velocity = new Vector2(-speed, rb.velocity.y);
        }

        // sets up the turning mechanism for slime enemy.
        // if wall turn or ground turn is true, rotation of enemy is sent 180 degrees, facing direction boolean is flipped.
        if (wallTurn || groundTurn)
        {   
            // Rotating also swings both feelers to the new front, so on the next frame they sense
            // ahead in the new direction.
            transform.Rotate(0f, 180f, 0f);
            // Must flip together with the rotation, or velocity and facing disagree and the
            // feelers sense behind the slime.
            facingRight = !facingRight;
        }
    }
}
