/*
 * Trigger that moves the game to another area when the player enters. It stores its pos in the
 * game master, starts a camera glide to the matching camera position, points the player spawn at
 * that zone's PlayerSpawnPoint, and teleports the player to a set point.
 */
using UnityEngine;

public class MoveCamScript : MonoBehaviour {

    [SerializeField]
    private pos pos;

    [SerializeField]
    private Transform teleportPoint;

    [SerializeField]
    private GameObject tower;

	// Use this for initialization
	void Awake ()
    {
		
	}

    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // This value is set before SetNextPos because CheckCompletion reads it to pick the
            // retrieval bot spawn zone.
            GameMasterObject.Instance.currentCamPosition = pos;
            // All three B1 exits and B2_Exit lead to camera 1 and zone 1. BossEnter leads to
            // camera 3 and zone 2, BossEnd to camera 4 and zone 4, and BossExit to camera 2 and
            // zone 3. Any other value leaves the camera and spawn as they are but still teleports.
            switch (pos)
            {
                case pos.B1_Exit1:
                    GameMasterObject.Instance.SetNextPos(GameMasterObject.Instance.camPositions[1]);
                    GameMasterObject.Instance.playerSpawnPoint = GameMasterObject.Instance.playZones[1].GetComponentInChildren<PlayerSpawnPoint>().transform;
                    break;
                case pos.B1_Exit2:
                    GameMasterObject.Instance.SetNextPos(GameMasterObject.Instance.camPositions[1]);
                    GameMasterObject.Instance.playerSpawnPoint = GameMasterObject.Instance.playZones[1].GetComponentInChildren<PlayerSpawnPoint>().transform;
                    break;
                case pos.B1_Exit3:
                    GameMasterObject.Instance.SetNextPos(GameMasterObject.Instance.camPositions[1]);
                    GameMasterObject.Instance.playerSpawnPoint = GameMasterObject.Instance.playZones[1].GetComponentInChildren<PlayerSpawnPoint>().transform;
                    break;
                case pos.BossEnter:
                    GameMasterObject.Instance.SetNextPos(GameMasterObject.Instance.camPositions[3]);
                    GameMasterObject.Instance.playerSpawnPoint = GameMasterObject.Instance.playZones[2].GetComponentInChildren<PlayerSpawnPoint>().transform;
                    break;
                case pos.BossEnd:
                    GameMasterObject.Instance.SetNextPos(GameMasterObject.Instance.camPositions[4]);
                    GameMasterObject.Instance.playerSpawnPoint = GameMasterObject.Instance.playZones[4].GetComponentInChildren<PlayerSpawnPoint>().transform;
                    break;
                case pos.BossExit:
                    GameMasterObject.Instance.SetNextPos(GameMasterObject.Instance.camPositions[2]);
                    GameMasterObject.Instance.playerSpawnPoint = GameMasterObject.Instance.playZones[3].GetComponentInChildren<PlayerSpawnPoint>().transform;
                    break;
                case pos.B2_Exit:
                    GameMasterObject.Instance.SetNextPos(GameMasterObject.Instance.camPositions[1]);
                    GameMasterObject.Instance.playerSpawnPoint = GameMasterObject.Instance.playZones[1].GetComponentInChildren<PlayerSpawnPoint>().transform;
                    break;
                default:
                    break;
            }

            // The player is placed 3 units above the teleport point.
            other.transform.position = teleportPoint.position + new Vector3(0, 3, 0);

        }
    }
}
