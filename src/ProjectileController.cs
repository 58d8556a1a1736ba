using UnityEngine;

/// <summary>
/// Flies along its own right axis, damages an enemy on contact, and is removed on any trigger hit
/// or after 3 seconds.
/// </summary>
public class ProjectileController : MonoBehaviour
{
    /// <summary>
    /// Rigidbody of the object that is going to have its speed set.
    /// </summary>
    private Rigidbody2D rb;
    /// <summary>
    /// Determines the speed of the projectile
    /// </summary>
    public float speed;
    /// <summary>
    /// Amount of damage this projectile will do on hit.
    /// </summary>
    public int damage;
    /// <summary>
    /// creates a reference to enemy script, allows for use of enenmy public functions
    /// </summary>
    private EnemyVitals enemy;

    /// <summary>
    /// function that sets up initial parameters for this projectile.
    /// </summary>
    void Start()
    {   
        // Velocity is set once; with no drag it keeps the fire point's facing for the whole
        // flight.
        rb = GetComponent<Rigidbody2D>();
        // set speed of projectile continually to right.
        rb.velocity = transform.right * speed;
        // destroys after a few seconds
        Destroy(gameObject, 3);

    }

    /// <summary>
    /// Function to execute when the projectile enters a target
    /// mainly used for detecting the object it collides into.
    /// </summary>
    /// <param name="collision">Target object we collide into.</param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Non-enemy triggers still fall through to the Destroy below, so any trigger stops the
        // projectile.
        if (collision.gameObject.tag == "Enemy")
        {
            // The Enemy tag is assumed to come with an EnemyVitals component.
            enemy = collision.GetComponent<EnemyVitals>();
            // Negated because UpdateHealth adds its value; damage 2 gives -2.
            enemy.UpdateHealth(-damage);
        }
        // Destroy happens at the end of the frame, so the hit above still applies.
        Destroy(gameObject);
    }
}
