/*
 * A flag spawn point that registers with GameMasterObject. A Retrieval Bot entering its trigger
 * causes a flag spawn, is destroyed, and the trigger is disabled until a capture re-enables it.
 */
using UnityEngine;

public class FlagSpawn : MonoBehaviour
{
    public BoxCollider SpawnCol;
    public bool flagStolen = false;
    public CaptureObject capObj;

    // Start is called before the first frame update
    void Start()
    {
        GameMasterObject.Instance.flagSpawns.Add(transform);
        SpawnCol = GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Retrieval Bot")
        {
            GameMasterObject.Instance.SpawnFlags();
            Destroy(other.gameObject);
            SpawnCol.enabled = false;
        }
    }
}
