/*
 * Scatters asteroidCount copies of random prefabs evenly around a ring centred on the world
 * origin, at random radii, and makes each one orbit through RotateAroundScript.
 */
using UnityEngine;

public class MainMenuAsteroidScript : MonoBehaviour {
	
	public int asteroidCount;
	
	public GameObject[] things;

	public float asteroidRadiusMin = 60;
	public float asteroidRadiusMax = 1000;
	
	// Use this for initialization
	void Start () {
		SpawnRing();
	}//END Start
	
	
	void SpawnRing(){
		for (int i = 0; i < asteroidCount; i++){
			
				GameObject thingToSpawn = things[Random.Range(0, things.Length)];
			
				// Even angular spacing: with asteroidCount 8, i = 2 gives angle π/2. A count of 0
				// skips the loop, so there is no division.
				float angle = i * Mathf.PI * 2 / asteroidCount;
				float offsetY = Random.Range(asteroidRadiusMin, asteroidRadiusMax);
			
				// The vertical jitter of ±0.4 is scaled by the same radius, so farther asteroids
				// spread higher.
				Vector3 spawnPos = new Vector3(Mathf.Cos(angle), Random.Range(-0.4f,0.4f), Mathf.Sin(angle)) * offsetY;
			
				GameObject SpawnedObject = Instantiate(thingToSpawn, spawnPos, transform.rotation) as GameObject;
				SpawnedObject.AddComponent("RotateAroundScript");
		}
	}//END SpawnRing
	
	
	// Update is called once per frame
	void Update () {
	}
}//END MainMenuAsteroidScript
