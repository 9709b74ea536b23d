using UnityEngine;

/// <summary>
/// A motor's state: it shapes the motor's motion and rotation and picks the next state.
/// </summary>
public abstract class BaseState : MonoBehaviour
{
    protected BaseMotor motor;

    public virtual void Construct()
    {
        motor = GetComponent<BaseMotor>();
    }

    public abstract Vector3 ProcessMotion(Vector3 input);

    public abstract Quaternion ProcessRotation(Vector3 input);

    public abstract void Transition();
}
