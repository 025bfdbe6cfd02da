/*
 * Spawns cops on request near this station and tracks two counts: how many of its cops are out and
 * how many remain in reserve. SpawnCop takes one from each, and the counts come back only through
 * CopHasReturned and CopHasDied.
 */
using UnityEngine;

public class PoliceStationScript_C : MonoBehaviour {

    //inspector variables
    public GameObject cop;
    public GameObject spawnVFX;

    //private variables
    private int currentCopCount;
    private Vector3 spawnPosition;
    private int maxCopsAtOnce = 4;
    private int totalCopReserves = 40;
    


	// Use this for initialization
	void Start () {
	
	}

    public void SpawnCop(GameObject target)
    {
        if (cop != null)
        {
            // At most 4 cops can be out at once, drawn from 40 in reserve. After 4 spawns, 4 are
            // out with 36 left, and further calls print the refusal until a cop is freed.
            if (currentCopCount < maxCopsAtOnce && totalCopReserves > 0)
            {
                currentCopCount = currentCopCount + 1;
                totalCopReserves--;
                spawnPosition = GetSpawnPosition();
                GameObject newCop = Instantiate(cop, spawnPosition, transform.rotation) as GameObject;
                newCop.GetComponent<PoliceScript_C>().policeTarget = target;
                newCop.GetComponent<PoliceScript_C>().SetHomeStation(this.gameObject);

                if (spawnVFX != null)
                {
                    PlayVFX(spawnPosition);
                }
                else
                {
                    print("Spawn VFX not set for Pirate spawner.");
                }
            }
            else
            {
                print("Cannot spawn more cops!\ncurrentCopCount: " + currentCopCount + " - totalCopReserves: " + totalCopReserves);
            }
        }
        else
        {
            print("Police station's cop prefab not set in inspector!");
        }
    }                

    public void CopHasReturned()
    {
        currentCopCount = currentCopCount - 1;
        totalCopReserves++;
    }

    /// <summary>
    /// Frees the slot but not the reserve, so a cop that dies is lost from the 40 for good, unlike
    /// one that returns.
    /// </summary>
    public void CopHasDied()
    {
        currentCopCount = currentCopCount - 1;
    }

    Vector3 GetSpawnPosition()
    {
        Vector3 rndPosWithin;
        // Uses the same placement as the pirate spawner: at most 6 units away in x and y, at z 0.
        rndPosWithin = transform.position + Random.onUnitSphere * 6f;

        rndPosWithin.z = 0;

        
        return rndPosWithin;
    }

    void PlayVFX(Vector3 someplace)
    {
        Instantiate(spawnVFX, someplace, transform.rotation);
    }
}
