/*
 * Collapses a wall. CrumbleWall makes every cached child rigidbody non-kinematic and removes those
 * Rigidbody components after 4 seconds. It then pushes each attached rigidbody within radius with
 * an impulse explosion whose strength comes from GameMasterObject.
 */
using UnityEngine;

public class CrumbleWallParent : MonoBehaviour
{
    [SerializeField]
    private float radius = 5f;

    [SerializeField]
    private float upwardsModifier;

    private Rigidbody[] childrenPieces;

    private void Awake()
    {
        // Cached once, and GetComponentsInChildren also returns this object's own Rigidbody if it
        // has one.
        childrenPieces = transform.GetComponentsInChildren<Rigidbody>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void CrumbleWall()
    {
        for (int i = 0; i < childrenPieces.Length; i++)
        {
            childrenPieces[i].isKinematic = false;
            Destroy(childrenPieces[i], 4f);
        }

        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
        foreach (Collider col in colliders)
        {
            if (col.attachedRigidbody != null)
            {
                col.attachedRigidbody.AddExplosionForce(GameMasterObject.Instance.wallExplosionForce, transform.position, radius, upwardsModifier, ForceMode.Impulse);

            }
        }
    }
}
