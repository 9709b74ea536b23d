using UnityEngine;

public class WalkingState : BaseState
{
    public override Vector3 ProcessMotion(Vector3 input)
    {
        return input * motor.speed;
    }

    /// <summary>
    /// Faces the motion; standing still keeps the facing.
    /// </summary>
    public override Quaternion ProcessRotation(Vector3 input)
    {
        if (input == Vector3.zero)
        {
            return transform.rotation;
        }
        return Quaternion.LookRotation(input);
    }

    // Walking is the only state there is, so it never changes.
    public override void Transition()
    {
    }
}
