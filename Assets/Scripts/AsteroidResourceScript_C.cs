using UnityEngine;

public class AsteroidResourceScript_C : MonoBehaviour {

	public GameObject[] myShards;
	public int dropWeight = 10;
	private int shardMin = 1;
	private int shardMax = 3;
	
	void Start () {
		if(myShards.Length > 0) {
			GenerateShards();
		}
	}
	
	void GenerateShards() {
		// The integer Random.Range excludes its max, so this yields 1 or 2. The loop's <= then
		// spawns 2 or 3 shards.
		int numberToSpawn = Random.Range(shardMin, shardMax);
		for(int i=0; i <= numberToSpawn; i++) {
			// Spawn a random shard at a random transform
			Vector3 spawnPos = Random.insideUnitSphere * 0.5F + gameObject.transform.position;
			GameObject myShard = Instantiate(myShards[Random.Range(0,myShards.Length)],spawnPos,Random.rotation) as GameObject;
			// Turn off rigidbody so it doesn't snap off the asteroid
			myShard.transform.rigidbody.isKinematic = true;
			// Make the asteroid the parent of myShard
		    	myShard.transform.parent = gameObject.transform;
		}
	}
	
	public void ReleaseShards() {
		
	}
}
