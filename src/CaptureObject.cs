/*
 * A flag picked up by a Player- or Retrieval Bot-tagged collider entering its trigger, and also by
 * bots while they stay inside. GetCapped is gated by a cooldown that Respawn sets. It marks the
 * owning FlagSpawn as stolen, links the flag to the carrier's HandleFlags or RetrievalBot, parents
 * it to the carrier, stops its physics and disables its colliders. Respawn undoes this: it
 * unparents the flag, restores gravity and colliders, clears the player holder and may request a
 * retrieval bot from GameMasterObject. spawn must be set before any capture.
 */
using UnityEngine;

public class CaptureObject : MonoBehaviour
{
    public FlagSpawn spawn;
    public RetrievalBot rbotpresent;
    public int rewardAmount;
    
    

    private Transform myTransform;
    private Rigidbody rb;
    [SerializeField]
    private BoxCollider flagTrigger;
    [SerializeField]
    private CapsuleCollider flagPoleCollider;
    private HandleFlags playerHold;


    /// <summary>
    /// nextCap starts at 0, so the first capture can happen at once. After Respawn it blocks
    /// captures for nextCapCap seconds.
    /// </summary>
    private float nextCap;
    [SerializeField]
    private float nextCapCap = 1f;


    void Awake()
    {
        myTransform = transform;
        rb = GetComponent<Rigidbody>();
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            GetCapped(other.gameObject);
        }

        else if (other.transform.tag == "Retrieval Bot")
        {
            GetCapped(other.gameObject);
        }
    }
    /// <summary>
    /// This fires every physics step a bot stays inside, so a bot already overlapping when the
    /// cooldown ends still takes the flag.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Retrieval Bot")
        {
            GetCapped(other.gameObject);
        }
    }
    public void SetFlagSpawn(FlagSpawn fs)
    {
        spawn = fs;
    }
    private void GetCapped(GameObject go)
    {
        if(Time.time > nextCap)
        {
            spawn.flagStolen = true; //Can be set true by a bot by setting flag parameter public
            spawn.capObj = null;
            playerHold = go.GetComponent<HandleFlags>();

            if (playerHold != null) //Is a player?
            {
                playerHold.hasCaptureObject = true;
                playerHold.flag = this;
                playerHold.flagModel = gameObject;
            }

            RetrievalBot rbot = go.GetComponent<RetrievalBot>(); //Is it a Bot?
            if(rbot != null)
            {
                rbot.targetFlag = spawn.transform;
                rbot.holdingFlag = true;
                if(spawn.SpawnCol != null)
                {
                    spawn.SpawnCol.enabled = true; //Return to spawn will collide instantly if still true
                }
            }

            // Parenting makes the flag follow the carrier: a bot carries it 2 units above its
            // origin, a player at the attack spawn point.
            transform.parent = go.transform;

            if (rbot != null)
            {
                transform.position = transform.parent.position + new Vector3(0, 2, 0);
            }

            else if (playerHold != null)
            {
                transform.position = playerHold.pa.attackSpawnPoint.position;
            }

            if (rb != null)
            {
                rb.useGravity = false;
                rb.velocity = Vector3.zero;
            }
            if(flagPoleCollider != null)
            {
                flagPoleCollider.enabled = false;
            }
            if (flagTrigger != null)
            {
                flagTrigger.enabled = false;
            }

        }
    }


    public void Respawn(bool spawnBot)
    {

        nextCap = Time.time + nextCapCap; //Time.time + Actionwait
        myTransform.parent = null;
        if (rb != null)
        {
            rb.useGravity = true;
        }

        if (flagPoleCollider != null)
        {
            flagPoleCollider.enabled = true;
        }
        if (flagTrigger != null)
        {
            flagTrigger.enabled = true;
        }
        playerHold.hasCaptureObject = false;
        playerHold = null;
        if (spawnBot)
        {
            float distFromSpawn = Vector3.Distance(myTransform.position, spawn.transform.position);
            // A bot is requested only when the flag is more than 4 units from its spawn and none
            // is assigned yet. At 3.5 units away, no bot is requested.
            if(distFromSpawn > 4f && rbotpresent == null)
            {
                rbotpresent = GameMasterObject.Instance.RetrieveFlag(myTransform, spawn.transform);
            }
            
        }
    }

    private void Death()
    {
        Destroy(gameObject);
    }


}
