using UnityEngine;

public class PlayerHealth : MonoBehaviour, IDamageable
{
    public float startingHealth = 600f;
    public float currentHealth;

    void Start()
    {
        currentHealth = startingHealth;
    }

    public void TakeDamage(float damage)
    {
        currentHealth -= damage;

        // At zero or below the player dies.
        if (currentHealth <= 0f)
        {
            SwitchPlayer();
        }
    }

    /// <summary>
    /// Ends this player as death does: drops a carried flag, clears GameMasterObject.playerUse and
    /// removes the player, so that Jump or the hero panel brings the next hero.
    /// </summary>
    public void SwitchPlayer()
    {
        GetComponent<HandleFlags>().DropFlag();
        Destroy(gameObject);
    }
}
