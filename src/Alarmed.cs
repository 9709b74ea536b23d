/*
 * Steers an enemy toward alarmLocation each frame with its other behavior switched off, then hands
 * control back once the player is seen or the spot is reached, and disables itself.
 */
using UnityEngine;

public class Alarmed : MonoBehaviour {
    
	public Vector3 alarmLocation;
    [SerializeField] private RaycastHit hit;
    private Rigidbody rb;
	
	private bool isAlarmed = true;

    [SerializeField] float speed = 5f;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
	}
    void Awake()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (isAlarmed == true)
        {
            this.GetComponent<EnemyBehaviorSuperClass>().enabled = false;
            transform.LookAt(alarmLocation);
            rb.velocity = transform.forward * speed;
        }
        GameMasterObject.Instance.enemies.Remove(transform);
        // && binds tighter than ||, so the alarm ends either when a raycast within 100 units hits
        // the Player-tagged collider or when the enemy comes within 2 units of alarmLocation.
        if (Vector3.Distance(GameMasterObject.playerUse.transform.position, transform.position) < 100 && Physics.Raycast(transform.position, GameMasterObject.playerUse.transform.position - transform.position, out hit, 100) &&
                hit.collider.tag == "Player" || Vector3.Distance(alarmLocation,transform.position) < 2)
        {
			this.GetComponent<EnemyBehaviorSuperClass>().enabled = true;
			enabled = false;
        }
	}
}
