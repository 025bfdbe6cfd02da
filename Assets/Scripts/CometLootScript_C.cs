using UnityEngine;

public class CometLootScript_C : MonoBehaviour {

	public GameObject[] LootList; // Assign items to drop list in inspector
	public bool deathDrop = false; // Flag it if we need to drop things in a group when we die!
	public int deathDropMin = 5;
	public int deathDropMax = 10;
	public float minDropDelayInSeconds = 3;
	public float maxDropDelayInSeconds = 6;
	private float nextDropTime;
	private GameObject lootToDrop;
	
	void Start () {
		nextDropTime = Time.timeSinceLevelLoad + Random.Range(minDropDelayInSeconds, maxDropDelayInSeconds);
	}
	
	void DropLoot() {
		if(LootList.Length > 0) {
			// Pop the cargo out of comets at random every x seconds
			Vector3 dropPosition = transform.position;
			dropPosition.z = 0;
			lootToDrop = Instantiate(LootList[Random.Range(0,LootList.Length)], dropPosition, transform.rotation) as GameObject;
			// push it forward
			lootToDrop.rigidbody.AddForce(transform.up * Random.Range(-25,25));
			nextDropTime = Time.timeSinceLevelLoad + Random.Range(minDropDelayInSeconds,maxDropDelayInSeconds);
		}
	}
	
	public void DeathDrop() {
		// With deathDrop set, LootList must not be empty, because an empty list makes the index
		// throw. Integer Range means at most deathDropMax - 1 items drop.
		if(deathDrop) { // Doesn't every death drop, death drops are limited to comets! (asteroids and planets really dont need to drop every bit of their full cargo)
			// Drop some stuff around the death
			int dropCount = Random.Range(deathDropMin, deathDropMax);
			for(int i = 0; i < dropCount; i++) {
				Vector3 spawnPos = Random.insideUnitSphere * 2.00F;
				spawnPos += transform.position;
				spawnPos.z = 0;
				Instantiate(LootList[Random.Range(0,LootList.Length)], spawnPos, transform.rotation); 
			}
		}
	}
	
	void FixedUpdate () {
		if(Time.timeSinceLevelLoad > nextDropTime) {
			DropLoot();
		}
	}
}
