using UnityEngine;
using System.Collections;

/// <summary>
/// Pirate NPC: wanders near its spawn point, follows a leader if one is set, and chases and shoots
/// players, NPCs or police that enter its trigger.
/// </summary>
public class PirateBehaviourScript_C : MonoBehaviour {

	public GameObject myProjectile;
	public GameObject muzzleFlash;
	public Transform myLeader;
	Vector3 startingPosition;

	public AudioClip[] myShootSFX = new AudioClip[3];
	
	public float fireDelay = 1;
	float nextFireTime;
	
	public float weaponRange = 14f;
	
	float waypointChangeDelay = 1;
	Vector3 waypoint;
	float nextWaypointTime;

	Transform myTransform;
	
	public Transform myTarget;
	public bool isSuperFocused = false;

	NPCMovementScript_C myNPCMovementScript;

	float distanceToTarget;


	// Use this for initialization
	IEnumerator Start () 
	{
		myTransform = transform;
		startingPosition = gameObject.transform.position;
		myNPCMovementScript = GetComponent<NPCMovementScript_C>();

		//Strange: needs an initial little change to get Wander() to work properly.
		Vector3 initialPush = transform.position + transform.forward;
		initialPush.z = 0;
		myNPCMovementScript.SetDestination(initialPush, false);

		AdjustRangeAccordingToPlayerCount();

		// Blocks until a leader is set; the following loop runs until the leader is gone.
		while (myLeader == null)
		{
			//Off to wander I go!
			Wander();
			yield return new WaitForSeconds(waypointChangeDelay);
		}
		
		while (myLeader != null)
		{
			//I have been summoned by my leader.  I shall take him.
			//My leader is going where I want to go too.  Magic!
			myNPCMovementScript.SetDestination(myLeader.transform.position, false);
			yield return null;
		}
	}

	void OnDestroy ()
	{
		BaseDesignScript_C.DecreaseEnemyCount();
	}

	private void AdjustRangeAccordingToPlayerCount()
	{
		int playerCount = BaseDesignScript_C.ReturnPlayerCount();

		if (playerCount == 2 || playerCount == 3)
		{
			// With 2 or 3 players, 14 becomes 7; with 4, it becomes about 4.2.
			weaponRange = weaponRange / 2f;
		}
		else if (playerCount > 3)
		{
			weaponRange = weaponRange / 3.33f;
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		//Catch a player or a police higher up in the hierarchy, and if there's no target, target it.
		Transform tmpTransform = collider.transform.root;
		if (tmpTransform.tag == "Player" ||
		    tmpTransform.tag == "NPC" ||
		    tmpTransform.tag == "Police")
		{
			//Only acquire a new target if I'm not super-focused
			if (!isSuperFocused)
			{
				myTarget = tmpTransform;
			}
			
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		//Target left my object range - prepare to wander again.
		if (myTarget != null && collider.transform.root == myTarget && !isSuperFocused)
		{
			myTarget = null;
		}
	}
	
	void Recoil()
	{
		// Pushes backward along the ship's forward axis, then forces the ship back onto the z = 0
		// plane.
		rigidbody.AddForce(transform.forward * 8000 * Time.deltaTime * -3);
		SnapToZ();
	}

	void SnapToZ()
	{
		Vector3 tmpVector = transform.position;
		tmpVector.z = 0;
		myTransform.position = tmpVector;		
	}
	
	void Fire()
	{
		if (myProjectile != null)
		{
			GameObject myBullet = Instantiate(myProjectile, transform.position, transform.rotation) as GameObject;
			MuzzleFlash ();
			Physics.IgnoreCollision(gameObject.collider, myBullet.collider);
			myBullet.GetComponent<ProjectileScript_C>().SetShooter(gameObject);
			//Fire with my current velocity and angular velocity so that recoil is accounted for when firing.
			myBullet.rigidbody.velocity = rigidbody.velocity;
			myBullet.rigidbody.angularVelocity = rigidbody.angularVelocity;
			nextFireTime = Time.timeSinceLevelLoad + fireDelay;
			PlayShootSFX();
			Recoil();
		}
		else
		{
			print ("No projectile set in pirate!");
		}
	}
	
	public void PlayShootSFX()
	{
		if (myShootSFX[0] != null)
		{
			// The upper bound is exclusive, so any clip can be picked; only slot 0 is checked for a
			// clip.
			int choice = Random.Range(0, myShootSFX.Length);
			
			MultiAudioSource.PlayClipAtPoint(myShootSFX[choice], gameObject.transform.position, 0.25f);
		}
		else
		{
			print ("AUDIO ERROR!\nPlease set sound in " + this);
		}
	}

	void MuzzleFlash()
	{
		if (muzzleFlash != null)
		{
			Instantiate(muzzleFlash, transform.localPosition + transform.forward * 1f, transform.rotation);
		}
	}
	
	void Wander()
	{
		Vector3 eyeHeight = transform.position;
		eyeHeight.z = 2;

		// Waypoint within 15 units of the spawn point, flattened to z = 0.
		waypoint = Random.insideUnitSphere * 15 + startingPosition;
		waypoint.z = 0;

		// A line from z = 2 to the waypoint that hits anything means the waypoint is skipped until
		// the next call.
		bool collided = Physics.Linecast(eyeHeight, waypoint);
		if (!collided)
		{
			myNPCMovementScript.SetDestination(waypoint, false);
			ResetWaypointTime();
		}

	}

	void ResetWaypointTime()
	{
		nextWaypointTime = Time.timeSinceLevelLoad + waypointChangeDelay;
	}

	void CheckDistanceToTarget()
	{
		distanceToTarget = Vector3.Distance(myTransform.position, myTarget.transform.position);
	}
	
	void FixedUpdate () 
	{
		SnapToZ();

		if (myTarget != null)
		{
			// Drops targets that are disabled or have their collider turned off.
			if (!myTarget.gameObject.activeInHierarchy || !myTarget.collider.enabled)
			{
				myTarget = null;
				Wander ();
				return;
			}
			else
			{
				myNPCMovementScript.SetDestination(myTarget.position, false);

				//Check if I'm within weapon range, then fire if off cooldown
				if (Time.timeSinceLevelLoad > nextFireTime && myTarget != null)
				{
					CheckDistanceToTarget();
					if (distanceToTarget < weaponRange)
					{
						Fire();
					}
				}
			}
		}

		//Wander function
		if (((transform.position - waypoint).magnitude < 3) )
		{
			Wander();
			ResetWaypointTime();

		}
	}
}
