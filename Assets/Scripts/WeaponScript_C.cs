/******************************************************************************
	WeaponScript_C
======================================================================
WeaponScript for Space Miner - Unity version

WeaponScript_C handles the instantiation of projectiles and playes a shootingSFX.
******************************************************************************/
using UnityEngine;

/// <summary>
/// Player weapon; fires one projectile per press, at most once every fireDelay seconds.
/// </summary>
public class WeaponScript_C : MonoBehaviour {
	public GameObject weapon;	// Projectile prefab
	public GameObject muzzleFlash;
	public GameObject myShield;
	public float fireDelay=1f;
	private float nextFire;			// when this weapon will be allowed to shoot again
	public float spread;						// not implemented yet
	public AudioClip[] myShootSFX = new AudioClip[3];

	private MovementScript_C myMovementScript;
	
	// Use this for initialization
	public void Start () {
		if (weapon == null){
			print ("ERROR!\nNo projectile assigned!");
		}
		myMovementScript = gameObject.GetComponent<MovementScript_C>();
	}
	
	public void PlayShootSFX(){
		if (myShootSFX[0] != null){
			// The int overload excludes its upper bound, so any slot of the array can be played.
			int decision = Random.Range(0,myShootSFX.Length);
			
			MultiAudioSource.PlayClipAtPoint(myShootSFX[decision], gameObject.transform.position, 0.25f);
		}
		else{
			print ("AUDIO ERROR!\nPlease set sound in " + this);
		}
	} 
	
	
	public void Recoil(){
		if (myMovementScript != null){
			myMovementScript.Recoil();
			myMovementScript.CameraShake(0.125f);
		}
	}
	
	public void FireProjectile () {
		if (Time.timeSinceLevelLoad>nextFire){
			PlayShootSFX();
			// The cooldown is set before the shot is created, so a failing Instantiate still uses
			// up the cooldown.
			nextFire = Time.timeSinceLevelLoad + fireDelay;
			GameObject shot;
			
			Quaternion newRot = transform.rotation;
			
			shot = Instantiate(
				weapon, transform.position, newRot) as GameObject;
			MuzzleFlash();
			// The shot inherits the ship's motion so it does not lag behind a moving shooter.
			shot.rigidbody.velocity = rigidbody.velocity;
			shot.rigidbody.angularVelocity = rigidbody.angularVelocity;
			
			shot.GetComponent<ProjectileScript_C>().SetShooter(gameObject);
			
			// The shot spawns inside the ship, and inside the shield if there is one, so both must
			// ignore it.
			Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), shot.GetComponent<Collider>());
			
			if (myShield != null){
				 Physics.IgnoreCollision(myShield.GetComponent<Collider>(), shot.GetComponent<Collider>());
			}

			Recoil();
		}
	}
	
	void MuzzleFlash(){
		if (muzzleFlash != null){
			Instantiate(muzzleFlash,transform.localPosition + transform.forward*1f, transform.rotation);
		}
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
