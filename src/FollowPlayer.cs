/*
 * Runs an enemy that patrols back and forth between two waypoints and chases and damages the
 * player once it can see them. Update decides each frame whether the player is visible, using a
 * range check plus a raycast whose first hit must be tagged Player. While the player is visible
 * the enemy chases their last seen position and attacks on a cooldown. Otherwise MoveToTarget
 * patrols, and SetNewTarget swaps the endpoint. Cure plays a shutdown sound, tints the enemy green
 * and stops all of this logic.
 */
using UnityEngine;

public class FollowPlayer : EnemyBehaviorSuperClass {

    public float speed = 5f;
    public bool playerIsVisible;
    public bool isEvil = true;

    [SerializeField]
    private float sightRange = 10f;
    [SerializeField]
    private float damage = 100f;
    [SerializeField]
    private float nextAttackCap = 1.5f;
    [SerializeField]
    private float movementSpeed = 1f; // speed at which to move to position
    [SerializeField]
    private float InSightRange = 5f; // 'in sight' range while moving in no playing visible case
    [SerializeField]
    private float closeEnough = .5f;


    [SerializeField]
    private Transform targetOne;

    [SerializeField]
    private Transform targetTwo;
    private Vector3 lookAtDirection;
    private Rigidbody rb;
    private Vector3 lastPlayerPosition;
    private RaycastHit hit;
    private Vector3 startPos;
    private Vector3 endPos;
    private float startLerpTime;
    private float dist;
    private float nextAttack;

    private Transform myTransform;
    private Renderer rend;

	// Use this for initialization
	private void Awake () {
        myTransform = transform;
        rend = GetComponent<Renderer>();
	}
	
    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        startPos = myTransform.position;
        endPos = targetTwo.position;
        dist = Vector3.Distance(startPos, endPos);
        // This registers the enemy in the game master's enemies list, which that object's Awake
        // recreates as an empty list.
        GameMasterObject.Instance.enemies.Add(this.transform);
    }
    // Update is called once per frame
    void Update ()
    {
        if (isEvil)
        {
            if (GameMasterObject.playerUse == null)
            {
                return;
            }

            // A hit only counts if it is within sightRange and the first collider the ray meets is
            // the player. A wall in between therefore hides them.
            if (Vector3.Distance(GameMasterObject.playerUse.transform.position, transform.position) < sightRange &&
            Physics.Raycast(transform.position, GameMasterObject.playerUse.transform.position - transform.position, out hit, sightRange) &&
            hit.collider.tag == "Player")
            {
                playerIsVisible = true;
                lastPlayerPosition = GameMasterObject.playerUse.transform.position;
            }
            else if (Vector3.Distance(lastPlayerPosition, transform.position) < 2.9f)
            {
                playerIsVisible = false;
                rb.velocity = Vector3.zero;
            }

            if (playerIsVisible)
            {
                if (Vector3.Distance(myTransform.position, GameMasterObject.playerUse.transform.position) > closeEnough)
                {
                    // The enemy looks at the point and keeps only the yaw, so it never tilts up or
                    // down and its velocity stays horizontal.
                    transform.LookAt(lastPlayerPosition);
                    var newRotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
                    transform.rotation = newRotation;
                    rb.velocity = transform.forward * speed;
                }
                else if (Time.time >= nextAttack)
                {
                    Attack(damage, GameMasterObject.playerUse.transform);
                    nextAttack = Time.time + nextAttackCap;
                }
            }
            else if (Vector3.Distance(myTransform.position, GameMasterObject.playerUse.transform.position) > closeEnough)
            {
                transform.LookAt(endPos);
                var newRotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
                transform.rotation = newRotation;
                MoveToTarget();
            }
        }
    }

    private void MoveToTarget()
    {
        // A zero endpoint counts as unset, and the enemy then does nothing.
        if (startPos != Vector3.zero && endPos != Vector3.zero)
        {
            if (startPos != endPos)
            {
                rb.velocity = myTransform.forward * speed;
            }
            // The waypoint flips either on arrival or when anything lies within 2 units straight
            // ahead. This turns the enemy around at obstacles.
            if (Vector3.Distance(myTransform.position, endPos) <= closeEnough || Physics.Raycast(transform.position, transform.forward, 2))
            {
                // If endPos matches neither waypoint, the next target is targetOne.
                if (endPos == targetOne.position)
                    SetNewTarget(targetTwo.position);
                else
                    SetNewTarget(targetOne.position);
            }
        }
    }

    private void SetNewTarget(Vector3 endPos)
    {
        // The parameter endPos shadows the field, so the field is written through this.endPos.
        startPos = Vector3.zero;
        this.endPos = Vector3.zero;
        startLerpTime = Time.time;
        startPos = myTransform.position;
        this.endPos = endPos;
        dist = Vector3.Distance(startPos, endPos);
    }

    public void Attack(float damage, Transform player)
    {
        // If the hit object has no IDamageable component, the attack does nothing.
        IDamageable dmg = player.GetComponent(typeof(IDamageable)) as IDamageable;
        if (dmg != null)
        {
            dmg.TakeDamage(damage);
        }
    }

    public override void Cure()
    {
        HandlesPlayerSounds.Instance.PlaySpecificSound((int)HandlesPlayerSounds.soundIndexes.EnemyShutdown, .4f);
        // turn enemy friendly.
        rend.material.color = Color.green;
        // Update skips all behaviour once isEvil is false.
        isEvil = false;
    }

}
