/// <summary>
/// The walking state of motors that AIMotor drives.
/// </summary>
public class AIWalkingState : WalkingState
{
}
