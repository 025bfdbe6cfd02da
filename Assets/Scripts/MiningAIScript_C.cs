/*
 * Runs a mining ship that moves between Following, Mining and Returning. Each Update first scans a
 * sphere of asteroidSearchRange for asteroids that still have shards and fires at the nearest one
 * once the fire delay has passed. It then picks a state: Following while the FollowerScript_C has
 * a boss, Mining until FullInventory is called, and otherwise Returning toward the station for the
 * first filled inventory slot. While Mining, it steers the NPCMovementScript_C onto the nearest
 * "Pickup"-tagged object. Inside a station's trigger, OnTriggerStay unloads matching items.
 */
using UnityEngine;

public class MiningAIScript_C : MonoBehaviour {

	public enum MinerStates{Following, Mining, Returning};

	public GameObject myProjectile;
	public float fireDelay = 1;

	/// <summary>
	/// This is an absolute time since level load, so with fireDelay 1 and Start at 0s the first
	/// shot comes after 1s.
	/// </summary>
	float nextFireTime;

	//Positions
	GameObject closestAsteroid;
	/// <summary>
	/// This is only compared while closestAsteroid is set, and the target is cleared after each
	/// shot, so every shot restarts the search.
	/// </summary>
	float distanceToClosestAsteroid;
	float asteroidSearchRange = 15f;

	GameObject closestPickup;
	float distanceToClosestPickup;

	public MinerStates myCurrentState = MinerStates.Mining;
	bool hasBoss = false;
	bool isInventoryFull = false;

	Vector3 stationPosition;



	//Component references
	NPCMovementScript_C myNPCMovementScript;
	FollowerScript_C myFollowerScript;
	InventoryScript_C myInventoryScript;
	HealthScript_C myHealthScript;
	Transform myTransform;

	/// <summary>
	/// Components are cached in Awake so Start and the first Update can use them; all four are
	/// looked up on this same object.
	/// </summary>
	void Awake()
	{
		myNPCMovementScript = gameObject.GetComponent<NPCMovementScript_C>();
		myFollowerScript = gameObject.GetComponent<FollowerScript_C>();
		myInventoryScript = gameObject.GetComponent<InventoryScript_C>();
		myHealthScript = gameObject.GetComponent<HealthScript_C>();

		myTransform = transform;
	}

	// Use this for initialization
	void Start () 
	{
		UpdateFireDelay();
	}

	//Methods
	private void FindNearestPickup()
	{
		GameObject[] pickups = GameObject.FindGameObjectsWithTag("Pickup");
		
		// Execution continues after this call; with no pickups the loop below does nothing and
		// closestPickup keeps its last value.
		if (pickups.Length == 0)
		{
			ReturnToBase();
		}
		
		// Starting at infinity lets the first pickup always win the comparison.
		distanceToClosestPickup = Mathf.Infinity;
		Vector3 position = myTransform.position;
		
		foreach (GameObject tmpPickup in pickups)
		{
			float dist = Vector3.Distance(myTransform.position, tmpPickup.transform.position);

			if (dist < distanceToClosestPickup)
			{
				closestPickup = tmpPickup;
				distanceToClosestPickup = dist;
			}
		}
		// Both branches pass true as collisionCourse, so the ship keeps pushing even inside the
		// movement script's leashRange.
		if (closestPickup != null)
		{
			//Pickup is child of asteroid
			if (closestPickup.transform.parent != null && closestPickup.transform.parent.tag == "Asteroid")
			{
				myNPCMovementScript.SetDestination(closestPickup.transform.position, true);
			}
			//Pickup is loose (physics-enabled)
			else
			{
				myNPCMovementScript.SetDestination(closestPickup.transform.position, true);
			}

		}
	}

	void OnCollisionEnter(Collision collision)
	{
	}

	/// <summary>
	/// The station is matched by its root object's name, and this runs on every physics step of
	/// overlap, so one matching item is removed per step.
	/// </summary>
	void OnTriggerStay(Collider collider)
	{
		if (collider.transform.root.name == "blutoniumStation")
		{
			ClearSlotsOfType("Blutonium");
		}
		else if (collider.transform.root.name == "reddiumStation")
		{
			ClearSlotsOfType("Reddium");
		}
		else if (collider.transform.root.name == "yellerStation")
		{
			ClearSlotsOfType("Yeller");
		}
		else if (collider.transform.root.name == "verdineStation")
		{
			ClearSlotsOfType("Verdine");
		}
	}

	/// <summary>
	/// Slots are tried in order 0, 1, 2, and only the first one holding this colour loses an item
	/// per call.
	/// </summary>
	void ClearSlotsOfType(string colour)
	{
		if (myInventoryScript.myInventorySlots[0] == colour)
		{
			myInventoryScript.RemoveOneFromSlot(0);
			PayTheMan();
		}
		else if (myInventoryScript.myInventorySlots[1] == colour)
		{
			myInventoryScript.RemoveOneFromSlot(1);
			PayTheMan();
		}
		else if (myInventoryScript.myInventorySlots[2] == colour)
		{
			myInventoryScript.RemoveOneFromSlot(2);
			PayTheMan();
		}
	}

	void PayTheMan()
	{
		print ("$!");
	}

	void CheckForAsteroids()
	{
		//Surround me and lookem up
		Collider[] collidersInRange = Physics.OverlapSphere(myTransform.position, asteroidSearchRange);
		
		//Go thru the colliders in range, picking out asteroids
		for (int i = 0; i < collidersInRange.Length; i++)
		{
			// The && short-circuits, so GetComponent is only called on Asteroid-tagged objects.
			if (collidersInRange[i].gameObject.tag == "Asteroid"
			    && collidersInRange[i].gameObject.GetComponent<AsteroidResourceScript_C>().myShards.Length > 0)
			{
				float distToThisAsteroid = Vector3.Distance(myTransform.position, collidersInRange[i].transform.position);
				// A target kept from an earlier frame is replaced only by a nearer asteroid, which
				// also becomes the strafing aim point.
				if (closestAsteroid == null || distanceToClosestAsteroid > distToThisAsteroid)
				{
					closestAsteroid = collidersInRange[i].gameObject;
					distanceToClosestAsteroid = distToThisAsteroid;
					myNPCMovementScript.shootTarget = closestAsteroid.transform.position;
					myNPCMovementScript.isStrafing = true;
				}
			}

			if (closestAsteroid == null)
			{
				myNPCMovementScript.isStrafing = false;
			}
		}
	}

	void ShootClosestAsteroid()
	{
		if (closestAsteroid == null)
		{
			return;
		}
		
		//Fire at the closest asteroid
		if (myProjectile != null && Time.timeSinceLevelLoad > nextFireTime)
		{
			GameObject myBullet = Instantiate(myProjectile, transform.position, transform.rotation) as GameObject;
			// The bullet spawns inside the miner, so collisions between it and the miner, and the
			// boss if there is one, are switched off.
			Physics.IgnoreCollision(gameObject.collider, myBullet.collider);
			if (myFollowerScript.myBoss != null)
			{
				Physics.IgnoreCollision(myFollowerScript.myBoss.collider, myBullet.collider);
			}
			myBullet.GetComponent<ProjectileScript_C>().SetShooter(gameObject);
			UpdateFireDelay();
			closestAsteroid = null;
		}
	}

	private void UpdateFireDelay()
	{
		nextFireTime = Time.timeSinceLevelLoad + fireDelay;
	}

	public void FullInventory()
	{
		print ("Full up!");
		isInventoryFull = true;
		myCurrentState = MinerStates.Returning;
	}

	/// <summary>
	/// If no slot names a known station, it returns Vector3.zero and goes back to Mining, and
	/// NPCMovementScript_C does not move toward a zero destination.
	/// </summary>
	private Vector3 SetFirstRelevantStationAsDestination()
	{
		string relevantResource;
		// Each of slots 0 to 2 is read from myInventorySlots; the first filled one picks the
		// station.
		if (myInventoryScript.myInventorySlots[0] != string.Empty)
		{
			relevantResource = myInventoryScript.myInventorySlots[0];
		}
		else if (myInventoryScript.myInventorySlots[1] != string.Empty)
		{
			relevantResource = myInventoryScript.myInventorySlots[1];
		}
		else if (myInventoryScript.myInventorySlots[2] != string.Empty)
		{
			relevantResource = myInventoryScript.myInventorySlots[2];
		}
		else
		{
			relevantResource = "Error!";
		}

		GameObject relevantStation;
		if (relevantResource == "Blutonium")
		{
			relevantStation = GameObject.Find ("blutoniumStation");
		}
		else if (relevantResource == "Reddium")
		{
			relevantStation = GameObject.Find ("reddiumStation");
		}
		else if (relevantResource == "Verdine")
		{
			relevantStation = GameObject.Find ("verdineStation");
		}
		else if (relevantResource == "Yeller")
		{
			relevantStation = GameObject.Find ("yellerStation");
		}
		else
		{
			relevantStation = null;
		}

		if (relevantStation != null)
		{
			return relevantStation.transform.position;
		}
		else
		{
			myCurrentState = MinerStates.Mining;
			return Vector3.zero;
		}
	}

	private void ReturnToBase()
	{
		myNPCMovementScript.myDestination = SetFirstRelevantStationAsDestination();
	}

	private void UpdateDestination()
	{
		// Only the position is updated, so the collisionCourse value from the last SetDestination
		// stays in force while the pickup moves.
		myNPCMovementScript.myDestination = closestPickup.transform.position;
	}

	// Update is called once per frame
	void Update () {

		CheckForAsteroids();
		ShootClosestAsteroid();

		// A boss overrides the other states. Once isInventoryFull is set, the Mining branch is
		// skipped and Returning refreshes the station destination every frame.
		if (myFollowerScript.myBoss != null)
		{
			myCurrentState = MinerStates.Following;
			myInventoryScript.enabled = false;
		}
		else if (!isInventoryFull)
		{
			myCurrentState = MinerStates.Mining;
			myInventoryScript.enabled = true;
		}
		else if (myCurrentState == MinerStates.Returning) // Returning
		{
			ReturnToBase();
		}

		if (myCurrentState == MinerStates.Mining)
		{
			// A destroyed pickup compares equal to null in Unity, which triggers a new search.
			if (closestPickup == null)
			{
				FindNearestPickup();
			}
			else
			{
				UpdateDestination();
			}
		}
	}
}
