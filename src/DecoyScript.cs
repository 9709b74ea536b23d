using UnityEngine;
using UnityEngine.UI;

public class DecoyScript : MonoBehaviour, IDamageable {

    public float startingHealth = 600f;               
    public float currentHealth;                                                
    public Slider healthSlider; 

    Animator anim;                                    

    void Awake () {
        anim = GetComponent<Animator> ();

	}

    void Start() {
        currentHealth = startingHealth;

        // Set the initial health of the health slider, if it's attached.
        if (healthSlider != null) {
            healthSlider.maxValue = startingHealth;
            healthSlider.value = currentHealth;
        }
    }

    public void TakeDamage(float damage) {

        // A hit when health is already at or below zero removes the decoy without subtracting
        // more.
        if (currentHealth <= 0f) {
            Death();
        } else {

            // When damage is taken, apply it to the current health
            currentHealth -= damage;

            // Update the health slider, if it's attached.
            if (healthSlider != null) {
                healthSlider.value = currentHealth;
            }

            // Health can go negative; 600 health taking 700 damage leaves -100, and the decoy is
            // destroyed.
            if (currentHealth <= 0f) {
                Death();
            }
        }
    }

    void Death() {
        Destroy(gameObject);
    }
}
