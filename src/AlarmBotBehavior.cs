/*
 * Each frame, if the player is within sight range and a ray toward the player hits a Player-tagged
 * collider first, the bot scans every collider inside that range. Each collider carrying an
 * Alarmed component whose ray hits an Enemy-tagged collider first gets that component enabled,
 * with this bot's position stored as its alarm location.
 */
using UnityEngine;

public class AlarmBotBehavior : EnemyBehaviorSuperClass
{
    private RaycastHit hit;
    private float sightRange = 100;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(GameMasterObject.playerUse.transform.position, transform.position) < sightRange) //Look for the player
        {
            // Raycast uses only the direction of this vector, and the first collider hit decides,
            // so anything in between blocks sight.
            if (Physics.Raycast(transform.position, GameMasterObject.playerUse.transform.position - transform.position, out hit, sightRange))
            {
                if (hit.collider.tag == "Player")
                {
                    Collider[] found = Physics.OverlapSphere(transform.position, sightRange);

                    for (int i = 0; i < found.Length; i++)
                    {
                        if (found[i].GetComponent<Alarmed>() != null)
                        {
                            // The shared hit field is overwritten, and the test is only that the
                            // first thing along the ray is tagged Enemy.
                            if (Physics.Raycast(transform.position, found[i].transform.position - transform.position, out hit, sightRange))
                            {
                                if (hit.collider.tag == "Enemy")
                                {
                                    found[i].GetComponent<Alarmed>().enabled = true;
                                    found[i].GetComponent<Alarmed>().alarmLocation = transform.position;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
