/******************************************************************************
	PoliceScript_C
======================================================================
PoliseScript for Space Miner - Unity version

PoliceScript_C chases a target that has a crime rating and fires at it when in range,
and sends the cop back to its home station when it has no target.
******************************************************************************/
using UnityEngine;

/// <summary>
/// Police ship that chases whichever target is set in policeTarget and fires on it within
/// weaponRange; with no target it heads to myHomeStation and despawns on contact there.
/// </summary>
public class PoliceScript_C : MonoBehaviour {
	// Public variables
	public float fireDelay=0.75f;		// the time delay between shots
	public GameObject myProjectile;		// projectile prefab
	public GameObject muzzleFlash;
	public float weaponRange=15f;		// the distance at which this object will fire when there is a target
	public float pirateSearchRange=20f; // the distance at which this object looks for Enemies
	private float nextFireTime;			// when the object will fire next time
	public GameObject policeTarget;		// a target
	public int shotCount=3;
	public AudioClip[] myShootSFX = new AudioClip[1];
	
	// Private variables
	private float distanceToTarget;		// distance to an input target gameObject
	private NPCMovementScript_C myNPCMovementScript;
	private HealthScript_C myHealthScript;
	private Transform myTransform;
	public GameObject myHomeStation;
	GameObject closest;

	void Awake(){
		myNPCMovementScript = gameObject.GetComponent <NPCMovementScript_C>();
		myHealthScript = gameObject.GetComponent <HealthScript_C>();
		
		myTransform = transform;
	}

	void Start () {
		// Scans every 2 seconds, starting 2 seconds after Start; a scan while a target is set
		// does nothing.
		InvokeRepeating("CheckForNearbyPirates", 2f, 2f);
		if (myHomeStation!=null && myHomeStation.tag != "PoliceStation"){
			print ("Error!  Something strange set as my home police station: " + myHomeStation + "!");
		}
		// Runs in Start, after Awake, so the player count is read once and the Inspector
		// weaponRange is divided once per spawn.
		AdjustRangeAccordingToPlayerCount();
	}
	
	void AdjustRangeAccordingToPlayerCount(){
		int players = BaseDesignScript_C.ReturnPlayerCount();
		// Shrinks the firing range as players are added: with the default 15, two or three players
		// give 7.5 and four or more give about 4.5.
		if (players==2||players==3){
			weaponRange/=2f;
		}
		else if (players>3){
			weaponRange/=3.33f;
		}
	}
	
	public void SetHomeStation(GameObject station){
		myHomeStation = station;
	}
	
	// If a police cop spawns/is response with no target, it scans for nearby pirates as a default target.
	void CheckForNearbyPirates() {
		if (policeTarget != null){
			return;
		}
		GameObject[] allPirates;
		allPirates = GameObject.FindGameObjectsWithTag("Enemy");
		
		if (allPirates.Length==0){
			Debug.Log("No pirates found!");
			return;
		}
		// Only a pirate nearer than both the best so far and pirateSearchRange can become the
		// target.
		float distance = Mathf.Infinity;		// set this to infinity so that the software will only listen to objects that are closer
		closest = null;
		for (int i=0;i<allPirates.Length;i++){
			float curDistance = Vector3.Distance(allPirates[i].transform.position, myTransform.position);
			if (curDistance < distance && curDistance < pirateSearchRange) {
				closest = allPirates[i];
				distance = curDistance;
			}
		}
		if (closest != null){
			Debug.Log("Target found: " + closest.name);
			SetPoliceTarget(closest);
		}	
		else{
			Debug.Log("PoliceScript:\nNo pirates found.");
		}
	}
	
	void SetPoliceTarget(GameObject target){
		policeTarget = target;
	}
	
	/// <summary>
	/// Callers must check that policeTarget is not null first.
	/// </summary>
	void CheckDistanceToTarget(){
		distanceToTarget=Vector3.Distance(myTransform.position, policeTarget.transform.position);
	}
	
	void Fire(){
		// Shots are gated on level time, so a new volley happens at most once every fireDelay
		// seconds.
		if (Time.timeSinceLevelLoad>nextFireTime){
			for (int i=0;i<shotCount;i++){
				// Each volley spawns shotCount projectiles at random distances of 0.5 to 2 units
				// ahead, so they do not all start at one point.
				GameObject shot = Instantiate(
					myProjectile, transform.position + transform.forward * Random.Range(0.5f,2f), 
					transform.rotation) as GameObject;
				// Keeps the shots from hitting the cop that fired them as they spawn inside its
				// collider.
				Physics.IgnoreCollision(gameObject.collider,shot.collider);
				// Shots inherit the cop's motion so they keep up with a moving shooter.
				shot.rigidbody.velocity = rigidbody.velocity;
				shot.rigidbody.angularVelocity = rigidbody.angularVelocity;
				shot.GetComponent<ProjectileScript_C>().SetShooter(gameObject);
			}
			MuzzleFlash();
			Recoil ();
			PlayShootSFX();
			ResetFireTime();
		}
	}
	
	public void PlayShootSFX(){
		if (myShootSFX[0] != null){
			// The int overload of Random.Range excludes its upper bound, so any index of the array
			// can be picked.
			int decision = Random.Range(0,myShootSFX.Length);
			
			MultiAudioSource.PlayClipAtPoint(myShootSFX[decision], gameObject.transform.position, 0.25f);
		}
		else{
			print ("AUDIO ERROR!\nPlease set sound in " + this);
		}
	} 
	
	void ResetFireTime(){
		nextFireTime=Time.timeSinceLevelLoad+fireDelay;
	}
	
	void Recoil (){
		// Recoil
		rigidbody.AddForce(transform.forward*6000f*Time.deltaTime*-3f);
		SnapToZ();
	}
	
	/// <summary>
	/// Play happens on the z = 0 plane, so any drift along z from physics is discarded.
	/// </summary>
	void SnapToZ(){
		Vector3 pos = transform.position;
		pos.z = 0;
		myTransform.position = pos;
	}

	void MuzzleFlash(){
		if (muzzleFlash != null){
			Instantiate(muzzleFlash,transform.localPosition+transform.forward*1.5f,transform.rotation);
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if (collision.collider.gameObject.tag == "Projectile"){
			// A cop that gets hit delays its own next shot and switches its target to whoever
			// fired the projectile.
			ResetFireTime();
			SetPoliceTarget(collision.collider.gameObject.GetComponent<ProjectileScript_C>().ReturnShooter());
		}
		// If one of my cops runs back home, they de-spawn and add themselves back to the pool.
		else if (collision.gameObject == myHomeStation && policeTarget == null) {
			myHealthScript.PlaySpawnSFX();
			myHealthScript.PlaySpawnVFX();
			// Tells the station before Destroy so it can count this cop as returned.
			myHomeStation.GetComponent<PoliceStationScript_C>().CopHasReturned();
			Destroy(gameObject);
		}

	}
	
	void FixedUpdate () {
		SnapToZ();
		
		if (policeTarget!=null && policeTarget.GetComponent<RapSheetScript_C>() != null){
			// If the player has paid the price they owe on the rapsheet...
			if (policeTarget.GetComponent<RapSheetScript_C>().crimeRating <= 0){
				policeTarget = null;
				return;
			}
			
			// The second argument is true only when heading home and false while chasing.
			myNPCMovementScript.SetDestination(policeTarget.transform.position, false);
			CheckDistanceToTarget();

			// Uses the distance measured just above, so it always describes the current target.
			if (distanceToTarget < weaponRange){
				Fire();
			}
		}
		else if (policeTarget==null && myHomeStation != null){
			myNPCMovementScript.SetDestination(myHomeStation.transform.position, true);
		}
	}
}
