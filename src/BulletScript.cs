/*
 * A projectile that destroys itself after deathTime seconds. Entering a Player trigger plays the
 * hit sound, disables the bullet's trigger and damages any IDamageable on that object. Entering
 * Environment only disables the trigger.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    [SerializeField]
    private SphereCollider triggerDetection;

    private float deathTime = 2;

    public float damage = 300f;

    void Awake()
    {

    }

    void Start()
    {
        Destroy(gameObject, deathTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.tag)
        {
            case "Player":
                HandlesPlayerSounds.Instance.PlaySpecificSound((int)HandlesPlayerSounds.soundIndexes.TakeHit, 0.2f);
                // With the trigger off, later overlaps cannot deal damage again.
                triggerDetection.enabled = false;
                IDamageable damageable = other.gameObject.GetComponent<IDamageable>();
                if (damageable != null)
                {
                    damageable.TakeDamage(damage);
                }
                break;

            case "Environment":
                triggerDetection.enabled = false;
                break;
        }
    }
}
