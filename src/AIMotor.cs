/*
 * Steers a non-player character along the shared motor pipeline. Each update it aims at a stored
 * destination point, lets an AIWalkingState reshape the motion and rotation, and then moves and
 * rotates.
 */
using UnityEngine;

public class AIMotor : BaseMotor 
{

    private Vector3 destination = Vector3.zero;

    protected override void Start()
    {
        base.Start();
        state = this.GetComponent<AIWalkingState>();
        if (state == null)
            state = gameObject.AddComponent<AIWalkingState>();
        state.Construct();
    }

    protected override void UpdateMotor()
    {
        
        MoveVector = Direction();
        MoveVector = state.ProcessMotion(MoveVector);
        RotationQuaternion = state.ProcessRotation(MoveVector);
        state.Transition();
        Move();
        Rotate();
    }

    public Vector3 Direction()
     {
         // A destination of exactly zero counts as unset and yields no motion. For example, from
         // the origin toward (3,5,4) the height is dropped, which gives (0.6,0,0.8).
         if (destination == Vector3.zero)
             return destination;
         Vector3 toTarget = destination - myTransform.position;
         toTarget.Set(toTarget.x, 0, toTarget.z);
         return toTarget.normalized;
     }

     public void SetDestination(Transform t)
     {
         destination = t.position;
     }
}
