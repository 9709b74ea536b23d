/*
 * An enemy that, once GameMasterObject.playerUse exists, locks onto the player's transform, turns
 * toward it each frame and moves along its own forward axis. Its color shows burserkRobot: red if
 * set, green if not.
 */
using UnityEngine;


public class EnemyAi : MonoBehaviour
{
    [SerializeField]
    private Transform target = null;
    [SerializeField]
    private float turnSpeed = 5f;
    [SerializeField]
    private float moveSpeed = 15f;
    public bool playerCloseEnough = false;
    public bool burserkRobot = false;

    private Transform myTransform;
    private Renderer rend;

    private void Awake()
    {
        myTransform = transform;
        rend = GetComponent<Renderer>();
    }

    // Start is called before the first frame update
    void Start()
    {
        rend.material.color = burserkRobot ? Color.red : Color.green;
    }

    // Update is called once per frame
    void Update()
    {
        // The target is picked up lazily, so the enemy idles until a player exists. Once set, the
        // target is never replaced.
        if (GameMasterObject.playerUse && target == null)
        {
            target = GameMasterObject.playerUse.transform;
        }

        if(target != null)
        {
            RotateTowardsPlayer(target);
            MoveTowardPlayer();
        }

        
    }

    private void RotateTowardsPlayer(Transform player)
    {
        Vector3 toPlayer = player.position - myTransform.position;
        Quaternion targetRotation = Quaternion.LookRotation(toPlayer);
        // Slerp by turnSpeed times deltaTime eases the turn. At 5 and 0.02 s per frame, it closes
        // 10% of the remaining angle each frame.
        Quaternion currentRotation = Quaternion.Slerp(myTransform.rotation, targetRotation, turnSpeed * Time.deltaTime);

        myTransform.rotation = currentRotation;
    }

    private void MoveTowardPlayer()
    {
        myTransform.Translate(transform.forward * moveSpeed * Time.deltaTime, Space.World);
    }

}
