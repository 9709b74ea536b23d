/*
 * Each frame the bot chases the decoy if one is set, damaging it at most once per nextAttackCap
 * seconds once within closeEnough. With no decoy it walks toward the flag instead, and with
 * neither it hands itself to physics. It always moves along its current facing, so the yaw-only
 * turn toward the target is what steers it.
 */
using UnityEngine;

public class RetrievalBot : MonoBehaviour
{
    #region Attributes
    public bool broken;
    public Transform decoy;
    public Transform targetFlag;
    public bool holdingFlag;
    /// <summary>
    /// Game time before which no attack fires; starting at 0, the first attack in range is
    /// immediate.
    /// </summary>
    [SerializeField] private float nextAttack;

    private Transform myTransform;
    private float dist;

    public float closeEnough = 2f;
    public float damage = 100f;

    [SerializeField] private float movementSpeed = 3f;
    [SerializeField] private float smoothRotation = 0.1f;
    [SerializeField] private float rotateSpeed = 3f;
    [SerializeField] private float nextAttackCap = 2.5f;
    #endregion

    #region Methods

    void Awake()
    {
        myTransform = transform;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (broken)
        {
            return;
        }

        if (decoy != null)
        {
            dist = Vector3.Distance(decoy.position, myTransform.position);
            if (dist > closeEnough)
            {
                MoveToTarget();
                RotateToTarget(decoy);
            }
            else
            {
                if (Time.time >= nextAttack)
                {
                    Attack(damage);
                    // An attack at 10 s with the default cap of 2.5 allows the next one at 12.5 s
                    // or later.
                    nextAttack = Time.time + nextAttackCap;
                }
            }
        }
        else if (targetFlag != null)
        {
            MoveToTarget();
            RotateToTarget(targetFlag);
        }
        else
        {
            ShutDown();
        }
    }

    private void RotateToTarget(Transform targetUse)
    {
        var targetDir = targetUse.position - myTransform.position;

        Quaternion targetRotation = Quaternion.LookRotation(targetDir);
        // Each frame this turns only a fraction of the remaining angle, about 3 × 0.016 ≈ 0.05 at
        // 60 fps, so turning eases in rather than snapping.
        Quaternion newRotation = Quaternion.Slerp(myTransform.rotation, targetRotation, Time.deltaTime * rotateSpeed);

        // keep only the rotation around the y axis
        var tempRotation = Quaternion.Euler(0f, newRotation.eulerAngles.y, 0f);
        myTransform.rotation = tempRotation;
    }

    private void MoveToTarget()
    {
        if (!broken)
        {
            myTransform.Translate(myTransform.forward * Time.deltaTime * movementSpeed, Space.World);
        }
    }

    public void Attack(float damage)
    {
        // Needs decoy to be set; a decoy lacking IDamageable takes no damage.
        IDamageable d = decoy.GetComponent<IDamageable>();
        if (d != null)
        {
            d.TakeDamage(damage);
        }
    }

    private void ShutDown()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null)
        {
            // Lets the body fall under gravity; broken then stops every later Update.
            rb.isKinematic = false;
            rb.useGravity = true;
            broken = true;
        }
    }
    #endregion
}
