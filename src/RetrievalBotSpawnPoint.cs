using UnityEngine;

/// <summary>
/// Marks where a play zone's retrieval bots spawn.
/// </summary>
public class RetrievalBotSpawnPoint : MonoBehaviour
{
}
