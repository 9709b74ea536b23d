using UnityEngine;

/// <summary>
/// A play zone's player spawn; its trigger tells GameMasterObject while the player stands in it.
/// </summary>
public class PlayerSpawnPoint : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameMasterObject.Instance.playerInSpawn = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameMasterObject.Instance.playerInSpawn = false;
        }
    }
}
