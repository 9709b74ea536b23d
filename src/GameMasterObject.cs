/*
 * Acts as the scene-wide game controller and single shared instance. It toggles pause on Escape,
 * steps through tutorial pages on T, spawns and respawns the player from the chosen hero class,
 * spawns flags and retrieval bots, and glides the camera between positions. MoveCamScript calls
 * SetNextPos, which through CheckCompletion restarts the MoveCameraToPointCoro glide. Static
 * playerUse and playerCanMove are shared with other scripts, and readyForRespawn is recomputed
 * every frame from whether playerUse is null.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameMasterObject : MonoBehaviour
{

    // singleton!
    public static GameMasterObject Instance { get; set; }
    public GameMasterObject GetInstance()
    {
        if (Instance == null)
        {
            return new GameMasterObject();
        }
        return Instance;
    }

    // static references
    public static GameObject playerUse;
    /// <summary>
    /// HandlesPlayerSounds checks this flag to decide whether it writes a debug log line.
    /// </summary>
    public static bool logging;
    public GameObject heroSelectPanel;
    public Text DashCountDownText;
    public Text ShieldDurationText;

    // Points
    public int capObjsTaken = 0;

    #region player respawn
    // for player respawn
    public Transform playerSpawnPoint;
    public GameObject playerPrefab;
    public float respawnTimer;
    public bool readyForRespawn;
    /// <summary>
    /// When this is true and a player exists, the Hero button can still open the hero panel.
    /// </summary>
    public bool playerInSpawn;
    #endregion

    #region Enemy respawn
    /// <summary>
    /// RespawnPlayer appends every spawned player's transform here.
    /// </summary>
    public List<Transform> players;
    public List<Transform> enemies;
    #endregion

    #region Runners respawn
    // for runners... we want them to spawn at the same time, so they cant instantiate a unique flag
    // at each spawn point, we just want one master flag and just Destroy and instantiate them
    // at whichevver spawn point we need it.

    public GameObject retrievalBotPrefab;
    public Transform rbotSpawn;
    private RetrievalBot rbot;
    public GameObject flagPrefab;
    /// <summary>
    /// This list is indexed by currentCamPosition cast to int, so its order must follow the pos
    /// values.
    /// </summary>
    public List<GameObject> objsToSpawn;
    public List<Transform> flagSpawns;
    public BoxCollider rbotCol;

    public Transform decoy;
    #endregion

    #region cam stuff

    public Camera camInUse;
    public Transform camTrans;
    /// <summary>
    /// Entry 0 is the first glide target in Start. MoveCamScript chooses the other entries by
    /// index.
    /// </summary>
    public List<Transform> camPositions;

    [SerializeField]
    private float camMovementSpeed = 13f;
    [SerializeField]
    private float dist;
    private Vector3 startPos;
    private Vector3 endPos;
    private float startLerpTime;
    /// <summary>
    /// The camera glide coroutine ends once it is within this many units of its target.
    /// </summary>
    private float closeEnough = 1f;
    public bool moveCam = false;
    #endregion

    public CrumbleWallParent[] wallParents;
    public List<GameObject> playZones;

    public int numOfGunPieces;

    // different ways multitple sets of flags can spawn
    public pos currentCamPosition;

    public Text gameText;
    public Text bulletText;
    public float wallExplosionForce = 200f;

    private GameObject[] pauseObjects;
    public GameObject[] tutorialObjects;

    /// <summary>
    /// The five slots are, in order: the image, story, control, explanation and ending pages.
    /// </summary>
    GameObject[] tutorialPages = new GameObject[5];

    /// <summary>
    /// Page 1 means the story page is the one currently shown.
    /// </summary>
    int tutorialPage = 1;

    /// <summary>
    /// The first instance becomes Instance, and any later one removes only this component.
    /// flagSpawns and enemies are replaced with empty lists here, which happens before other
    /// scripts' Start methods add to them.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
        }
        flagSpawns = new List<Transform>();
        if (camInUse != null)
        {
            camTrans = camInUse.transform;
        }
        enemies = new List<Transform>();
    }

    public void hidePaused()
    {
        foreach ( GameObject go in pauseObjects)
        {
            go.SetActive(false);
        }
    }

    public void showPaused()
    {
        foreach (GameObject go in pauseObjects)
        {
            go.SetActive(true);
        }
    }

    public void hideTutorial()
    {
        foreach (GameObject go in tutorialObjects)
            go.SetActive(false);
    }
    public void showTutorial()
    {
        print("Got here");

        // Every slot first holds the first tagged object, so each slot has an object even if a
        // named page is never found.
        tutorialPages[0] = tutorialObjects[0];
        tutorialPages[1] = tutorialObjects[0];
        tutorialPages[2] = tutorialObjects[0];
        tutorialPages[3] = tutorialObjects[0];
        tutorialPages[4] = tutorialObjects[0];
        print("Got this far");
        for (int i = 0; i < tutorialObjects.Length; i++)
        {
            // Pages are matched by exact object name. The image and story pages start shown and
            // the rest start hidden.
            if(tutorialObjects[i].name == "TutorialImage")
            {
                tutorialPages[0] = tutorialObjects[i];
                tutorialPages[0].SetActive(true);
            }
            else if (tutorialObjects[i].name == "StoryText")
            {
                tutorialPages[1] = tutorialObjects[i];
                tutorialPages[1].SetActive(true);
            }
            else if (tutorialObjects[i].name == "ControlText")
            {
                tutorialPages[2] = tutorialObjects[i];
                tutorialPages[2].SetActive(false);
            }
            else if (tutorialObjects[i].name == "ExplainText")
            {
                tutorialPages[3] = tutorialObjects[i];
                tutorialPages[3].SetActive(false);
            }
            else if (tutorialObjects[i].name == "EndingText")
            {
                tutorialPages[4] = tutorialObjects[i];
                tutorialPages[4].SetActive(false);
            }
        }
    }

    void Start()
    {
        // Resets the time scale in case the game was paused earlier.
        Time.timeScale = 1;
        // FindGameObjectsWithTag only returns active objects, so the pause and tutorial objects
        // are collected before they are hidden.
        pauseObjects = GameObject.FindGameObjectsWithTag("ShowOnPause");
        hidePaused();
        tutorialObjects = GameObject.FindGameObjectsWithTag("ShowOnTutorial");
        hideTutorial();

        readyForRespawn = true;
        if (camTrans != null)
        {
            startPos = camTrans.position;
            endPos = camPositions[0].position;
            dist = Vector3.Distance(startPos, endPos);
            // The glide starts now, so with speed 13 and dist 26 the camera is halfway a second
            // later.
            startLerpTime = Time.time;
            StartCoroutine(MoveCameraToPointCoro());
        }
        wallParents = FindObjectsOfType<CrumbleWallParent>();

        showTutorial();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape switches only between scales 1 and 0. Any other time scale is left unchanged.
            if (Time.timeScale == 1)
            {
                Time.timeScale = 0;
                showPaused();
            }
            else if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
                hidePaused();
            }
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            print("got here");
            // Each press hides the current page and shows the next. Page 4 hides the ending page
            // and the image.
            switch (tutorialPage)
            {
                case 1:
                    tutorialPages[1].SetActive(false);
                    tutorialPages[2].SetActive(true);
                    break;
                case 2:
                    tutorialPages[2].SetActive(false);
                    tutorialPages[3].SetActive(true);
                    break;
                case 3:
                    tutorialPages[3].SetActive(false);
                    tutorialPages[4].SetActive(true);
                    break;
                case 4:
                    tutorialPages[4].SetActive(false);
                    tutorialPages[0].SetActive(false);
                    break;
                default:
                    return;
            }
            // After page 4 the counter reaches 5, and later presses hit the default case and
            // return before this increment.
            tutorialPage++;
        }

        // A player can respawn exactly when no player object exists.
        readyForRespawn = playerUse == null ? true : false;
        if (readyForRespawn)
        {
            if ((Input.GetButtonDown("Hero")) && heroSelectPanel != null && !(heroSelectPanel.activeSelf == true))
            {
                if (playerUse != null)
                {
                    PlayerHealth playerHealth = playerUse.GetComponent<PlayerHealth>();
                    if (playerHealth != null)
                    {
                        playerHealth.SwitchPlayer();
                    }
                }
                    heroSelectPanel.SetActive(true);
			}
            // Jump respawns the player only after a hero class has been picked through
            // SelectHeroType.
            if (Input.GetButtonDown("Jump") && playerUse == null && curPlayerClass != PlayerClass.None)
            {
                RespawnPlayer(curPlayerClass);
            }
        }
        else
        {
            if (playerInSpawn && Input.GetButtonDown("Hero") && heroSelectPanel != null)
            {
                if (playerUse != null)
                {
                    PlayerHealth playerHealth = playerUse.GetComponent<PlayerHealth>();
                    if (playerHealth != null)
                    {
                        playerHealth.SwitchPlayer();
                    }
                }
                heroSelectPanel.SetActive(true);
            }
        }
        // The bot's collider is enabled only while the latest bot holds a flag.
        if (rbot != null)
        {
            if (rbot.holdingFlag)
            {
                rbotCol.enabled = true;
            }
            else
            {
                rbotCol.enabled = false;
            }
        }
    }

    /// <summary>
    /// This stays false until the first RespawnPlayer call. HandleFlags skips its Update until
    /// then.
    /// </summary>
    public static bool playerCanMove = false;
    // spawns flag/s in all locations.
    public void SpawnFlags()
    {
        // A flag is spawned only at spawn points whose FlagSpawn has no current capture object, so
        // calling again does not duplicate flags.
        for(int i = 0; i < flagSpawns.Count; i++)
        {
            if (flagPrefab != null && flagSpawns[i].GetComponent<FlagSpawn>().capObj == null)
            {
                // The spawned object depends on the current play zone, not on flagPrefab.
                GameObject tempFlag = objsToSpawn[(int)currentCamPosition];
                // The flag appears 3 units above the spawn point. Multiplying by
                // Quaternion.Euler(0,0,0) leaves the spawn point's rotation unchanged.
                CaptureObject tempCap = Instantiate(tempFlag,
                    flagSpawns[i].position + new Vector3(0, 3, 0),
                    flagSpawns[i].rotation * Quaternion.Euler(0, 0, 0)
                ).GetComponent<CaptureObject>();
                if (tempCap != null)
                {
                    // flag spawn stores flag reference
                    flagSpawns[i].GetComponent<FlagSpawn>().capObj = tempCap;
                    // flag has flagspawn to destroy flag if its brought back
                    tempCap.SetFlagSpawn(flagSpawns[i].GetComponent<FlagSpawn>());

                    rbotCol.enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Spawns a bot at rbotSpawn and aims it at the flag, passing along the decoy if one is set.
    /// With no prefab it returns the bot from the previous call, which may be null.
    /// </summary>
    public RetrievalBot RetrieveFlag(Transform flag, Transform flagSpawn)
    {
        // need to spawn the bot
        if (retrievalBotPrefab != null)
        {
            rbot = Instantiate(retrievalBotPrefab, rbotSpawn.position, rbotSpawn.rotation).GetComponent<RetrievalBot>();
            if (rbot != null)
            {
                if (decoy != null)
                {
                    rbot.decoy = decoy;
                }

                rbot.targetFlag = flag;
            }
        }

        return rbot;
    }

    PlayerClass curPlayerClass = PlayerClass.None;
    /// <summary>
    /// The button index is cast to PlayerClass and kept for later Jump respawns. It spawns a player
    /// immediately only if none exists.
    /// </summary>
    public void SelectHeroType(int classType)
    {
        curPlayerClass = (PlayerClass)classType;
        if (playerUse == null)
        {
            RespawnPlayer(curPlayerClass);
        }
    }
    /// <summary>
    /// On success this sets playerUse, records the player, copies the stored class into
    /// PlayerAbilities and allows movement.
    /// </summary>
    public void RespawnPlayer(PlayerClass heroType)
    {
        if (playerSpawnPoint != null)
        {
            GameObject tempPlayer = Instantiate(playerPrefab,
                playerSpawnPoint.position,
                playerSpawnPoint.rotation);
            
            if (tempPlayer != null)
            {
                playerUse = tempPlayer;
                players.Add(tempPlayer.transform);
                tempPlayer.GetComponent<PlayerAbilities>().heroType = curPlayerClass;
                readyForRespawn = false;
                playerCanMove = true;
            }
        }
    }


    /// <summary>
    /// Position follows elapsed time times speed over distance. For example, 0.5 s at 13 units/s
    /// over 13 units gives fraction 0.5, and Vector3.Lerp clamps the fraction at 1.
    /// </summary>
    public void MoveCameraToPoint()
    {
        float distCovered = (Time.time - startLerpTime) * camMovementSpeed;
        float journeyFraction = distCovered / dist;

        if (startPos != Vector3.zero && endPos != Vector3.zero)
        {
            // Skipping equal endpoints avoids the division by a zero distance.
            if (startPos != endPos)
            {
                camTrans.position = Vector3.Lerp(startPos, endPos, journeyFraction);
            }
            if (Vector3.Distance(camTrans.position, endPos) <= closeEnough) // cur pos is end pos and stop
            {
                // do nothing
            }
        }
    }

    /// <summary>
    /// The glide starts from wherever the camera is now. CheckCompletion then resets the start time
    /// and launches the coroutine.
    /// </summary>
    public void SetNextPos(Transform nextPos)
    {
        startPos = camTrans.position;
        endPos = nextPos.position;
        dist = Vector3.Distance(camTrans.position, endPos);
        moveCam = false;
        CheckCompletion();

    }

    IEnumerator MoveCameraToPointCoro()
    {
        // The loop runs once per frame until the camera is within closeEnough. Because Lerp clamps
        // at the end point, the loop always ends once time passes.
        while (Vector3.Distance(camTrans.position, endPos) > closeEnough)
        {
            float distCovered = (Time.time - startLerpTime) * camMovementSpeed;
            float journeyFraction = distCovered / dist;

            camTrans.position = Vector3.Lerp(startPos, endPos, journeyFraction);
			
			
            yield return null;
        }
        yield return new WaitForSeconds(1f) ;

    }

    /// <summary>
    /// The retrieval bot spawn is taken from the play zone at index currentCamPosition, so that
    /// value must be set before this runs. Any existing decoy is destroyed.
    /// </summary>
    public void CheckCompletion()
    {
        startLerpTime = Time.time;
        rbotSpawn = playZones[(int)currentCamPosition].GetComponentInChildren<RetrievalBotSpawnPoint>().transform;
        if (decoy != null)
        {
            Destroy(decoy.gameObject);
        }
        StartCoroutine(MoveCameraToPointCoro());
    }

    /// <summary>
    /// Each enabled wall crumbles once and is then disabled, so repeated calls skip it.
    /// </summary>
    public void DestroyWalls()
    {
        for (int i = 0; i < wallParents.Length; i++)
        {
            if (wallParents[i].enabled)
            {
                wallParents[i].CrumbleWall();
                wallParents[i].enabled = false;
            }
        }
    }

}
