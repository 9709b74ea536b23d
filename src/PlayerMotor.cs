/*
 * Moves the player from keyboard axes through the shared motor pipeline. The state shapes the
 * motion, the character turns toward the mouse point on the ground, and the result is scaled by
 * dashModifier. It also drives the animator's VSpeed and Falling values.
 */
using UnityEngine;

public class PlayerMotor : BaseMotor 
{
    [SerializeField]
    private Animator anim;

    public float dashModifier = 1f;

    private Camera cam;
    private Vector3 target; // for mouse rotation

    /// <summary>
    /// This static flag is shared by all player motors and copied into the Falling animator value
    /// every update.
    /// </summary>
    public static bool falling = false;

    protected override void UpdateMotor()
     {
         MoveVector = InputDirection();
         MoveVector = state.ProcessMotion(MoveVector);
         state.Transition();

         InputRotation(); // used with mouse

         Move(dashModifier);
         anim.SetBool("Falling", falling);
     }

    private Vector3 InputDirection()
    {
         Vector3 moveDirection = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));

        // Raw axes range from -1 to 1, so a diagonal (1,0,1) has length 1.414 and is normalized to
        // about 0.707 per axis. Shorter inputs keep their length.
        if (moveDirection.sqrMagnitude > 0)
        {
            anim.SetFloat("VSpeed", 1);
            if (moveDirection.magnitude > 1)
                moveDirection.Normalize();
        }
        else
                  anim.SetFloat("VSpeed", 0);
        return moveDirection;
    }

    // FOR MOUSE ROTATION
    private void InputRotation()
    {
        if (cam != null)
        {
            // create ray based on screen position of the mouse
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);


            // create plane to determine target
            Plane ground = new Plane(Vector3.up, Vector3.zero);

            float rayDistance; // distance from camera to hit point
            // The ground plane lies flat at height zero. Plane.Raycast returns false when the ray
            // is parallel to it or points away, and the rotation then keeps its last value.
            if (ground.Raycast(ray, out rayDistance))
            {
                // object in world?
                Vector3 point = ray.GetPoint(rayDistance);
                Debug.DrawLine(ray.origin, point, Color.blue);
                // rotate towards point
                myTransform.LookAt(new Vector3(point.x, myTransform.position.y, point.z));
            }
        }

    }

    /// <summary>
    /// This sets up the transform, camera, animator and CharacterController that the motor methods
    /// use.
    /// </summary>
    protected override void Awake()
    {
        myTransform = transform;
        cam = Camera.main;
        anim = GetComponentInChildren<Animator>();
        controller = GetComponent<CharacterController>();
    }

    protected override void Start ()
    {
        base.Start();
	}

    protected override void Update()
    {
        base.Update();
    }
}
