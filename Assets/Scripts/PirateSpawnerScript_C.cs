/*
 * Spawns pirates around this object: one as soon as Start runs, then more from a coroutine at
 * random intervals while isSpawningPirates stays true. Each spawns within six units of the spawner
 * on the z = 0 plane, turned toward the root of the spawner's hierarchy. Ordinary pirates respect
 * BaseDesignScript_C's shared enemy cap, and every pirate spawned here adds one to its enemyCount.
 */
using UnityEngine;
using System.Collections;

public class PirateSpawnerScript_C : MonoBehaviour {

    //inspector variables
	public float spawnDelayMin = 0.5f;
	public float spawnDelayMax = 4f;
    public GameObject piratePrefab;
    public GameObject superPiratePrefab;
    public bool isSpawningPirates = true;

    //private variables
    private float spawnDelay;
    private GameObject newPirate;
    private Vector3 spawnPosition;

	// Use this for initialization
	void Start ()
    {
        SpawnPirate();
        StartCoroutine(SpawnPirateTimer());
	}

    Vector3 GetSpawnPosition()
    {
        Vector3 rndPosWithin;
        // A point on a radius-6 sphere, flattened to z 0, lands at most 6 units away in x and y.
        rndPosWithin = transform.position + Random.onUnitSphere * 6f;                

        rndPosWithin.z = 0;
        return rndPosWithin;
    }

    void SpawnPirate()
    {
        // At the cap the spawn is skipped rather than queued; the timer simply tries again after
        // the next delay.
        if (BaseDesignScript_C.enemyCount < BaseDesignScript_C.enemyCap)
        {
            spawnPosition = GetSpawnPosition();
            newPirate = Instantiate(piratePrefab, spawnPosition, Quaternion.Euler(0, -90, 0)) as GameObject;
            Vector3 newPiratePosition = newPirate.transform.position;
            newPiratePosition.z = 0;
            newPirate.transform.position = newPiratePosition;
            Vector3 playerPosition = gameObject.transform.root.transform.position;
            playerPosition.z = 0;
            // Faces the hierarchy root with Vector3.forward as up, which turns the pirate toward
            // it within the z = 0 plane.
            newPirate.transform.LookAt(playerPosition, Vector3.forward);
            BaseDesignScript_C.IncreaseEnemyCount();
        }
        else
        {            
        }
    }

    /// <summary>
    /// Super pirates skip the enemy cap but are counted, as each pirate takes itself off the count
    /// when destroyed.
    /// </summary>
    void SpawnSuperPirate(Transform target)
    {
        spawnPosition = GetSpawnPosition();
        newPirate = Instantiate(superPiratePrefab, spawnPosition, Quaternion.Euler(0, -90, 0)) as GameObject;
        Vector3 newPiratePosition = newPirate.transform.position;
        newPiratePosition.z = 0;
        newPirate.transform.position = newPiratePosition;
        Vector3 playerPosition = gameObject.transform.root.transform.position;
        playerPosition.z = 0;
        newPirate.transform.LookAt(playerPosition, Vector3.forward);
        newPirate.GetComponent<PirateBehaviourScript_C>().myTarget = target;
        BaseDesignScript_C.IncreaseEnemyCount();
    }

    void ResetSpawnDelay()
    {        
        spawnDelay = Random.Range(spawnDelayMin, spawnDelayMax);                
    }

    IEnumerator SpawnPirateTimer()
    {        
        while (isSpawningPirates)
        {
            if (piratePrefab != null)
            {
                // spawnDelay is 0 until ResetSpawnDelay first runs, so the first timed spawn
                // follows almost at once; later waits are 0.5 to 4 seconds by default.
                // isSpawningPirates is only checked between spawns.
                yield return new WaitForSeconds(spawnDelay);                
                SpawnPirate();
                ResetSpawnDelay();
            }
            else
            {
                print("Cannot spawn pirate. Set piratePrefab!");
                yield break;
            }
        }
    }
}
