using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script will contain all functions for health and fuel of player.
/// </summary>
public class VitalsManager : MonoBehaviour
{
    #region Variables and Start stage
    /// <summary>
    /// Total amount of the players total health.
    /// </summary>
    public int playerMaxHealth;

    /// <summary>
    /// Players health;
    /// </summary>
    public int playerHealth;

    /// <summary>
    /// Total amount of fuel the player can have.
    /// </summary>
    public float playerMaxFuel;

    /// <summary>
    /// Amount of fuel the player has.
    /// </summary>
    public float playerFuel;
    /// <summary>
    /// Health bar ui ref.
    /// </summary>
    public Slider healthBar;
    /// <summary>
    /// fuel bar ui ref.
    /// </summary>
    public Slider fuelBar;
    /// <summary>
    /// ref to player script to get the variables from the player controller.
    /// </summary>
    private PlayerController player;
    /// <summary>
    /// Designation of the players health when beginning the game.
    /// </summary>
    void Start()
    {
        // Found once at Start; this assumes one PlayerController is in the scene and ready.
        player = FindObjectOfType<PlayerController>();
        // Max fuel is the jetpack time in seconds, so the fuel bar is measured in seconds of
        // flight.
        playerMaxFuel = player.startJetpackTimer;
        playerHealth = playerMaxHealth;
        playerFuel = playerMaxFuel;
        // Bar ranges are set before Update first writes the values.
        fuelBar.maxValue = playerMaxFuel;
        healthBar.maxValue = playerMaxHealth;
    }
    #endregion
    #region Main logic
    // Update is called once per frame
    void Update()
    {
        // Copied from the jetpack timer each frame, so the player controller owns the fuel value.
        playerFuel = player.jetpackTimer;
        healthBar.value = playerHealth;
        fuelBar.value = playerFuel;
    }
    #endregion
    #region Updating Player Health from external sources.
    /// <summary>
    /// will update the view and values for the players health
    /// </summary>
    /// <param name="value">Value can be a negative or positive value.</param>
    public void UpdateHealth(int value)
    {
        // Kept within 0..playerMaxHealth, so the bar shows every change; no death is handled here.
        playerHealth = Mathf.Clamp(playerHealth + value, 0, playerMaxHealth);
    }
    /// <summary>
    /// Will update the jetpack values, such as the fuel outside of the playercontroller.
    /// </summary>
    /// <param name="value">Amount of fuel to add.</param>
    public void UpdateFuel(float value)
    {
        // Changes the timer directly, which can go above startJetpackTimer; refill then stops
        // until it drops below.
        player.jetpackTimer += value;
    }
    /// <summary>
    /// Will update the player max values of health.
    /// </summary>
    /// <param name="value">Amount to add to the max health.</param>
    public void UpdateMaxhealth(int value)
    {
        // The bar maximum must follow, or the slider clamps the shown value.
        playerMaxHealth += value;
        healthBar.maxValue = playerMaxHealth;
    }
    /// <summary>
    /// will update the players max values of fuel.
    /// </summary>
    /// <param name="value">Amount to add to the max fuel.</param>
    public void UpdateMaxFuel(float value)
    {
        // Raising startJetpackTimer also raises the refill cap, and current fuel is left as it is.
        player.startJetpackTimer += value;
        // Added rather than set, so it stays equal to startJetpackTimer only while the two began
        // equal.
        fuelBar.maxValue += value;
    }
    #endregion
}
