/*
 * Update passes each frame to the subclass's UpdateMotor, which can apply MoveVector through Move
 * and RotationQuaternion through Rotate. Awake caches the transform and the CharacterController,
 * so Move needs one on the same object. Start adds a WalkingState and calls its Construct, which
 * must run before ProcessMotion reads motor.speed.
 */
using UnityEngine;

/// <summary>
/// Moves a CharacterController by MoveVector each Update, as its state shapes the motion.
/// </summary>
public abstract class BaseMotor : MonoBehaviour
{
    public float speed = 5f;

    protected CharacterController controller;
    protected Transform myTransform;
    protected BaseState state;

    public Vector3 MoveVector { get; set; }
    public Quaternion RotationQuaternion { get; set; }

    protected virtual void Awake()
    {
        myTransform = transform;
        controller = GetComponent<CharacterController>();
    }

    protected virtual void Start()
    {
        state = gameObject.AddComponent<WalkingState>();
        state.Construct();
    }

    protected virtual void Update()
    {
        UpdateMotor();
    }

    protected abstract void UpdateMotor();

    protected void Move()
    {
        Move(1f);
    }

    protected void Move(float modifier)
    {
        // Scaling by deltaTime makes MoveVector units per second: at speed 5 and 0.02 s frames the
        // controller moves 0.1 units.
        controller.Move(MoveVector * modifier * Time.deltaTime);
    }

    protected void Rotate()
    {
        myTransform.rotation = RotationQuaternion;
    }
}
