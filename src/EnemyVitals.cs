using UnityEngine;

/// <summary>
/// Holds an enemy's health; health can be changed from outside and death is checked once per frame.
/// </summary>
public class EnemyVitals : MonoBehaviour
{
    /// <summary>
    /// total amount of health an enemy can start with.
    /// </summary>
    public int maxHealth;

    /// <summary>
    /// Current health value of enemy
    /// </summary>
    private int currentHealth;


    /// <summary>
    /// sets up the initial values for the enemy.
    /// </summary>
    private void Start()
    {
        // maxHealth of zero or less makes the enemy die on its first Update.
        currentHealth = maxHealth;
    }

    /// <summary>
    /// Condition for death;
    /// </summary>
    void Update()
    {
        // Uses <= so overshooting damage, like 5 health hit by 8, still kills.
        if (currentHealth <= 0)
        {
            EnemyDeath();
        }
    }

    /// <summary>
    /// Function for when enemy death occurs.
    /// destroys the game object
    /// </summary>
    private void EnemyDeath()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Function for updating enemy health.
    /// </summary>
    /// <param name="value">Value can be a negative or positive, this is the value that determines the final total health of enemy.</param>
    public void UpdateHealth(int value)
    {
        // No clamp, so healing can push health above maxHealth.
        currentHealth += value;
    }
}
