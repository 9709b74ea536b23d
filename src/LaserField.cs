/*
 * Moves the object back and forth between two targets at constant speed and hurts a player
 * touching its trigger. Start begins the first leg at the current position, heading for targetTwo.
 * Update lerps along the leg, and near its end SetNewTarget starts a leg toward the other target.
 * Entering the trigger damages at once, and staying repeats damage whenever the shared nextAttack
 * time has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaserField : MonoBehaviour {

    [SerializeField] 
    private Transform targetOne;
    [SerializeField] 
    private Transform targetTwo;

    public float damage = 100.0f;
    public float nextAttackCap = 1.5f;

    [SerializeField] private float movementSpeed = 1.0f;
    [SerializeField] private float closeEnough = 0.5f;

    private Vector3 startPos;
    private Vector3 endPos;
    private float startLerpTime;
    private float dist;

    private float nextAttack;

    private Transform myTransform;

    private void Awake(){
        myTransform = transform;
    }

	// Use this for initialization
	private void Start () {
        startPos = myTransform.position;
        endPos = targetTwo.position;
        dist = Vector3.Distance(startPos, endPos);
        startLerpTime = Time.time;
	}
	
	// Update is called once per frame
	private void Update () {
        MoveToTarget();
	}

    private void MoveToTarget(){
        // Progress depends on elapsed time: with movementSpeed 1 and dist 4, two seconds give
        // fracJourney 0.5, the midpoint.
        float distCovered = (Time.time - startLerpTime) * movementSpeed;
        float fracJourney = distCovered / dist;

        if (startPos != Vector3.zero && endPos != Vector3.zero){
            // Equal points make dist zero, which would make fracJourney infinite or NaN.
            if (startPos != endPos){
                myTransform.position = Vector3.Lerp(startPos, endPos, fracJourney);
            }

            if (Vector3.Distance(myTransform.position, endPos) <= closeEnough){
                // A leg ending at targetOne's current position leads next to targetTwo; any other
                // end leads to targetOne.
                if (endPos == targetOne.position){
                    SetNewTarget(targetTwo.position);
                } else {
                    SetNewTarget(targetOne.position);
                }
            }
        }
    }

    private void SetNewTarget(Vector3 endPos){
        startPos = Vector3.zero;
        this.endPos = Vector3.zero;
        // Restarting the clock and measuring from the current position starts the new leg at
        // fraction zero, with no jump.
        startLerpTime = Time.time;
        startPos = myTransform.position;
        this.endPos = endPos;
        dist = Vector3.Distance(startPos, endPos);
    }

    private void OnTriggerEnter(Collider other){
        switch (other.gameObject.tag){
            case "Player":
                HandlesPlayerSounds.Instance.PlaySpecificSound((int)HandlesPlayerSounds.soundIndexes.Shock, 0.2f);
                PlayerHealth _player = other.gameObject.GetComponent<PlayerHealth>();
                if (_player != null){
                    _player.TakeDamage(damage);

                    // Entry damage ignores the cooldown but sets it: with nextAttackCap 1.5,
                    // entering at 10 s allows the next hit at 11.5 s.
                    nextAttack = Time.time + nextAttackCap;
                }

                break;

            case "Environment":
                break;

            default:
                break;
        }
    }

    private void OnTriggerStay(Collider other){
        if (Time.time >= nextAttack){
            switch(other.gameObject.tag){
                case "Player":
                    HandlesPlayerSounds.Instance.PlaySpecificSound((int)HandlesPlayerSounds.soundIndexes.Shock, 0.2f);
                    PlayerHealth _player = other.gameObject.GetComponent<PlayerHealth>();
                    if (_player != null){
                        _player.TakeDamage(damage);

                        nextAttack = Time.time + nextAttackCap;
                    }

                    break;

                case "Environment":
                    break;

                default:
                    break;
            }
        }
    }
}
