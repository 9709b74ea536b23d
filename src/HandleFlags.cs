using UnityEngine;

/// <summary>
/// Player-side flag holding, capture, drop and throw.
/// </summary>
public class HandleFlags : MonoBehaviour
{

    public bool hasCaptureObject = false;
    public CaptureObject flag;
    public GameObject flagModel;
    public PlayerAbilities pa;

    Rigidbody flagBody;

    // Use this for initialization
    void Awake ()
    {
        pa = GetComponent<PlayerAbilities>();
    }

    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (!GameMasterObject.playerCanMove)
        {
            return;
        }
		
        // The Rigidbody is cached again whenever another flag is set.
        if(flag != null && (flagBody == null || flagBody.gameObject != flag.gameObject))
        {
            flagBody = flag.gameObject.GetComponent<Rigidbody>();
        }

    }

    public void Capture()
    {
        HandlesPlayerSounds.Instance.PlaySpecificSound((int)HandlesPlayerSounds.soundIndexes.GrabFlag, .08f);
        hasCaptureObject = false;
        GameMasterObject.Instance.capObjsTaken++;
        
        if(flag != null)
            Destroy(flagModel);
    }

    public void DropFlag()
    {
        // Clearing playerUse is what lets GameMasterObject allow a respawn.
        GameMasterObject.playerUse = null;
        GameMasterObject.Instance.respawnTimer = 7f;
        if (hasCaptureObject && flag != null)
        {
            // spawnBot is true only when a player dies while holding the flag.
            flag.Respawn(spawnBot: true);
        }
    }

    public void TossFlag(float throwForce)
    {
        if (flagBody != null)
        {
            flag.transform.parent = null;
            // Impulse applies throwForce at once as momentum along the aim direction.
            flagBody.AddForce(pa.attackSpawnPoint.forward * throwForce
                , ForceMode.Impulse);

            flag.Respawn(spawnBot:false);
        }
        else // lazier more old school fix
        {
            flag.transform.parent = null;
        }
    }
}
