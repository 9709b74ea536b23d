using UnityEngine;

/// <summary>
/// When the player comes close, this object replaces itself with eight copies of prefab in a ring
/// around it.
/// </summary>
public class ExplodeIntoTiny : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab; //The one that will split prefab
    [SerializeField]
    private float sightRange = 10f; //How far away should we generate these enemies when the player is nearby?
    private float offset = 3; //All the spawns

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameMasterObject.playerUse == null)
        {
            // With no player present, it never splits.
            return;
        }
            

        // With default values, this triggers once the player is within 10 units.
        if (Vector3.Distance(GameMasterObject.playerUse.transform.position, transform.position) < sightRange)
        {
            Instantiate(prefab, transform.position + transform.forward * offset, transform.rotation); //Forward
            Instantiate(prefab, transform.position - transform.forward * offset, transform.rotation); //Backward
            Instantiate(prefab, transform.position + transform.right * offset, transform.rotation); //Right
            Instantiate(prefab, transform.position - transform.right * offset, transform.rotation); //Left

            // The diagonal copies are offset on both axes. At offset 3 they sit about 4.24 units
            // from the centre.
            Instantiate(prefab, transform.position + transform.forward * offset + transform.right * offset, transform.rotation);
            Instantiate(prefab, transform.position + transform.forward * offset - transform.right * offset, transform.rotation);
            Instantiate(prefab, transform.position - transform.forward * offset + transform.right * offset, transform.rotation);
            Instantiate(prefab, transform.position - transform.forward * offset - transform.right * offset, transform.rotation);

            // Destroying itself right away makes the split happen only once.
            Destroy(gameObject);
        }
    }
}
