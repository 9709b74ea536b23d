using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnManager : MonoBehaviour
{
    /// <summary>
    /// Wanna spawn enemies during gameobject. Will spawn at the gameobject running itself. Mark it where you want enemies to spawn.
    /// Order matters. Duplicate if needed.
    /// </summary>
    [SerializeField]
    private List<GameObject> enemiesToSpawn;

    private GameObject Level1EnemyPrefabs;
    private GameObject Level2EnemyPrefabs;
    private GameObject Level3EnemyPrefabs;
    private GameObject Level4EnemyPrefabs;
    //All the prefabs for each level


    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnEm());
    }

    private IEnumerator SpawnEm()
    {
        // Spawns the list in order, one every 0.3 seconds, consuming it. An empty list spawns
        // nothing.
        while(enemiesToSpawn.Count > 0)
        {
            Rigidbody rb = Instantiate(enemiesToSpawn[0], transform.position, transform.rotation).GetComponent<Rigidbody>();
            if(rb != null)
            {
                // This value lies between -2 and -1, so every push is along negative world x.
                Vector3 randomForce = new Vector3(Random.Range(-1f, -2f), 0, 0);
                rb.AddForce(randomForce, ForceMode.Impulse) ;
            }
            
            yield return new WaitForSeconds(0.3f); 
            // The entry is removed after the wait, so index 0 is always the enemy just spawned.
            enemiesToSpawn.RemoveAt(0);
        }

    }
}
