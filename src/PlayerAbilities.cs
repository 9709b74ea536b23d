using UnityEngine;

/// <summary>
/// The player's hero type and the point it holds and throws a flag from.
/// </summary>
public class PlayerAbilities : MonoBehaviour
{
    public PlayerClass heroType;
    public Transform attackSpawnPoint;
}
