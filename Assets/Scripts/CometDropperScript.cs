using UnityEngine;

public class CometDropperScript : MonoBehaviour {

	public GameObject[] cometArray;
	private float nextCometTime;
	public float minCometDelay = 10;
	public float maxCometDelay = 25;
	
	void Start () {
		SetNextCometTime();
		// The first comet comes 10 to 29 seconds later than the normal delay, using integer Range.
		nextCometTime += Random.Range(10,30); // A bit of breathing room between game start and first comet
	}
	
	void SetNextCometTime() {
		nextCometTime = Time.timeSinceLevelLoad + Random.Range(minCometDelay,maxCometDelay);
	}
	
	void SpawnComet() {
		// Picking a random comet
		GameObject cometToSpawn = cometArray[Random.Range(0, cometArray.Length)];
		// Picking a random place outside of screenspace to spawn it
		Vector3 spawnPos;
		spawnPos.z = 0;
		spawnPos.y = Random.Range(BaseDesignScript_C.mapSizeY, (BaseDesignScript_C.mapSizeY * -1)); // Pick a vertical point on map
		if(Random.value > 0.5F) {
			// Comets start 40 units beyond the map edge and are aimed at the origin, so they cross
			// the play area.
			spawnPos.x = BaseDesignScript_C.mapSizeX + 40; // right of map
		}
		else {
			spawnPos.x = (BaseDesignScript_C.mapSizeX * -1) - 40; // left of the map
		}
		// Spawn and point at the middle of the level
		GameObject comet = Instantiate(cometToSpawn,spawnPos, Quaternion.identity) as GameObject;
		comet.transform.LookAt(Vector3.zero);
	}
	
	void Update () {
		if(Time.timeSinceLevelLoad > nextCometTime) {
			SpawnComet();
			SetNextCometTime();
		}
	}
}
