using UnityEngine;

public class NewWorldGeneratorScript_C : MonoBehaviour {
	
	public bool spawnNothing = false;
	public Material[] skyBoxes;
	public GameObject[] stars;
	public Vector3 starPosition;
	public GameObject[] planets;
	public int minimumPlanetCount = 4;
	private int maxPlanetCount; // Allow a random number of planets (below some maximum that's dependant on world size)
	private float minimumPlanetDistance = 10;
	public bool isSpawningPlayerStations = false;
	public GameObject[] stations;
	public GameObject[] asteroids;
	private float minimumStationDistance = 4;
	
	// Use this for initialization
	void Start () {
		SetSkybox(); // Pick a HubWorld skybox
		if(!spawnNothing) {
			// We can't simply go into some random point in Z space. Stars and planets need to be near the playing plane (z=0) to look
			// right, unlike comets which can come from the back and fly through :D
			SpawnPlanets();
			if(isSpawningPlayerStations) {
				SpawnPlayerStations();
			}
			SpawnStations();
			SpawnAsteroids();
		}
		else {
			print("Not spawning planets, asteroids etc since spawnNothing is set to true.");
		}
	}
	
	void SetSkybox() {
		if(skyBoxes.Length > 0) {
			RenderSettings.skybox = skyBoxes[Random.Range(0,skyBoxes.Length)];
		}
		else {
			print("Set some skyboxes in the NewWorldGeneratorScript!");
		}
		
	}
	
	void SetStar() {
		if(stars.Length > 0) {
			Instantiate(stars[Random.Range(0,stars.Length)], starPosition, stars[0].transform.rotation);
		}
		else {
			print("Set some stars in the NewWorldGeneratorScript!");
		}
	}
	
	void SpawnPlanets() {
		int planetNumber = GetPlanetCount();
		
		if(planets.Length > 0) {
			for(int i = 0; i < planetNumber; i++) {
				Vector3 spawnPos;
				spawnPos.x = Random.Range(BaseDesignScript_C.mapSizeX, BaseDesignScript_C.mapSizeX * -1);
				spawnPos.y = Random.Range(BaseDesignScript_C.mapSizeY * 3, BaseDesignScript_C.mapSizeY * -3);
				spawnPos.z = 0; // Keep 'em near the plane!
				// A failed overlap check repeats the same index. If the map is too crowded to fit
				// every planet, this loop never ends.
				if(Physics.OverlapSphere(spawnPos,minimumPlanetDistance).Length == 0) {
					GameObject myPlanet = Instantiate(planets[Random.Range(0,planets.Length)],spawnPos, transform.rotation) as GameObject; // try and keep from overlapping planets
				}
				else {
					i = i-1; // since we didn't spawn a planet, spawn one less to compensate.
				}
				
			}
		}
		else {
			print("Set some planets in the NewWorldGeneratorScript!");
		}
	}
	
	void SpawnPlayerStations() {
		Debug.Log("SpawnPlayerStations not written yet!");
	}
	
	void SpawnStations() {
		if(stations.Length > 0) {
			for(int i = 0; i < stations.Length; i++) {
				Vector3 spawnPos = new Vector3();
				// The distance is at least 30 from the centre on either side, which keeps stations
				// out of the middle.
				spawnPos.x = Random.Range(30, BaseDesignScript_C.mapSizeX);
				if(Random.value > 0.5) { // half the time on the left
					spawnPos.x *= -1;
				}
				
				spawnPos.y = Random.Range(BaseDesignScript_C.mapSizeY * 2, BaseDesignScript_C.mapSizeY * -2);
				spawnPos.z = 0;
				
				// Each station prefab is placed exactly once, retrying until it finds a free spot.
				// Like the planet loop, this can spin forever if no room is left.
				if(Physics.OverlapSphere(spawnPos,minimumStationDistance).Length == 0) {
					GameObject myStation = Instantiate(stations[i],spawnPos, transform.rotation) as GameObject; // spawn one station at a random place
				}
				else {
					i = i-1; // since we didn't spawn a station, spawn one less to compensate.
				}
			}
		}
		else {
			print("Set some stations in the NewWorldGeneratorScript!");
		}
	}
	
	void SpawnAsteroids() {
		if(asteroids.Length > 0) {
			for(int i = 0; i < 500; i++) {
				Vector3 spawnPos = new Vector3();
				// Find a random spawn pos
				spawnPos.x = Random.Range(BaseDesignScript_C.mapSizeX, BaseDesignScript_C.mapSizeX * -1);
				// Don't want asteroids too close the the middle!
				if(spawnPos.x > 0 && spawnPos.x < 40) {
					spawnPos.x = Random.Range(41, BaseDesignScript_C.mapSizeX);
				}
				else if(spawnPos.x < 0 && spawnPos.x > -40) {
					spawnPos.x = Random.Range(-41, BaseDesignScript_C.mapSizeX * -1);
				}
				// asteroids + a bit of extra space
				spawnPos.y = Random.Range(BaseDesignScript_C.mapSizeY + 11, (BaseDesignScript_C.mapSizeY * -1) - 11);
				// dont want them straying from playing plane
				spawnPos.z = 0;
				
				// Up to 500 clusters of up to 100 asteroids each. A cluster starts only in empty
				// space, and each scattered asteroid is checked again against its centre.
				if(Physics.OverlapSphere(spawnPos,7).Length == 0) {
					// Scatter some asteroids off the prime spawn
					for(int j=0; j < 100; j++) {
						if(Physics.OverlapSphere(spawnPos,4).Length == 0) {
							// generate random offsets for asteroids to scatter them 
							Vector3 spawnPos2 = Random.insideUnitSphere * 10 + spawnPos;
							spawnPos2.z = 0; // make sure they don't go off plane!
							Instantiate(asteroids[Random.Range(0,asteroids.Length)], spawnPos2, transform.rotation);
						}
					}

				}
				
			}
		}
		else {
			print("Set some asteroids in the NewWorldGeneratorScript!");
		}
	}
	
	int GetPlanetCount() {
		// Integer Range excludes maxPlanetCount, so the count can be at most mapSizeX/20 - 1. When
		// the max is at or below the minimum, Range returns the minimum.
		maxPlanetCount = Mathf.RoundToInt(BaseDesignScript_C.mapSizeX/20);
		return Random.Range(minimumPlanetCount, maxPlanetCount);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
