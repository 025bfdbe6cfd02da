/******************************************************************************
	ProjectileScript_C
======================================================================
ProjectileScript for Space Miner - Unity version

ProjectileScript_C is a bullet, missle, bomb, plasma blast...
******************************************************************************/
using UnityEngine;

/// <summary>
/// Flying projectile; it damages what it hits, remembers who fired it, and destroys itself on
/// impact or after duration seconds.
/// </summary>
public class ProjectileScript_C : MonoBehaviour {
	// Public Variables
	public GameObject myImpactVFX;		// HIT sprite or particle-generated impact flash!
	
	public string bonusDamageType;		// If a object has a specific tag, this attack will do extra damage
	public bool canBreakAsteroids;		// Some projectiles will break asteroids, some won't/can't ... usually a function of projectile strength.
	public bool stunShot;				// Stops movement commands for a small duration of time.
	public float moveSpeed=200f;				// How fast the projectile moves forward
	public float damage=1f;				// The standard damage that the weapon does
	public float bonusDamageMultiplier=10f;
	float deleteTime=2.5f;							// When to delete this object wwithout it having impacted something
	public float duration=1f;						// How long until it is destroyed automatically if it doesn't hit anything

	
	// Private Variables
	private Transform myTransform;
	private GameObject myShooter;
	private bool hasApplicationBeenQuit;
	
	void Awake(){
		myTransform = gameObject.transform;
	}

	// Use this for initialization
	void Start () {
		// Lifetime comes from duration; deleteTime is not used here.
		Destroy (gameObject,duration);
		// Adds up to 10 degrees of random spread either way before the push is applied.
		transform.Rotate(Vector3.up*Random.Range(-10f,10f));
		// The impulse is scaled by the frame time, so launch speed varies with the frame rate.
		rigidbody.AddRelativeForce(Vector3.forward*moveSpeed*Time.deltaTime, ForceMode.Impulse);
	}
	
	public void SetShooter(GameObject shooter){
		myShooter=shooter;
	}
	
	public GameObject ReturnShooter(){
		if (myShooter!=null){
			print ("My shooter is " + myShooter.name);
			return myShooter;
		}
		else{
			print ("My shooter is not assigned!");
			return null;
		}
	}
	
	// Apply damage to whatever got hit by this object
	public void ApplyDamage(GameObject victim){
		HealthScript_C healthScript = victim.GetComponent<HealthScript_C>();
		if (healthScript != null){
			if (victim.tag == bonusDamageType){
				// The multiplied value is stored back into damage, so it applies to this
				// projectile's hit as well.
				damage *= bonusDamageMultiplier;
			}
			healthScript.TakeDamage(damage, myShooter);
			// A projectile is only destroyed here when the victim has a health script; otherwise
			// the collision handler destroys it afterwards.
			Destroy(gameObject);
		}
		else{
			// This is for when the Projectile Script is accidentally let loose on a gameObject with no
			// health script...
		}
	}
	
	// Flash, hit, or particle effect!
	public void PlayImpactVFX(){
		if (myImpactVFX != null && !hasApplicationBeenQuit){
			Instantiate(myImpactVFX, myTransform.position, myTransform.rotation);
		}
		else{
			// VFX was either not inputted as a variable, or the application has quit.
		}
	}
	
	// because calls to PlayImpactVFX() come from the OnDestroy() function,
	// if the game is quiting it means that OnDestroy has run already.  The effect should not run again...
	void OnApplicationQuit() {
        hasApplicationBeenQuit = true;
    }
	
	// in addition to the OnDestroy as PlayImpactVFX, we 
	// also remove the trail as a child so it can disperse and fade independently.
	void OnDestroy(){
		// The impact effect plays on every destroy, including the timeout, unless the application
		// is quitting.
		PlayImpactVFX();
		if (transform.FindChild("trail")!=null){
			// Unparents the trail so it is not destroyed along with the projectile.
			transform.FindChild("trail").transform.parent = null;
		}
	}
	
	public void OnCollisionEnter(Collision collision){	
		// If projectiles get turned on to hit their owners...
		if (myShooter!=null){
			// so cops can shoot their own police station; but they won't hit the ship that fired them.
			if (myShooter.tag=="Police" && collision.gameObject.tag == "PoliceStation" ||
			// and enemies can shoot their own station; but they won't hit the ship that fired them.
				myShooter.tag=="Enemy" && collision.gameObject.tag == "EnemyStation"){
					PlayImpactVFX();
					Destroy(gameObject);
					return;
			}
		}
		
		// projectiles don't hit asteroids UNLESS they can break them...
		if(collision.gameObject.tag == "Asteroid" && canBreakAsteroids == true){	// this is for laser, which is strong enough to break rocks.
			ApplyDamage(collision.gameObject);
		}
		
		// If the projectile has a stun, then stun the player.
		else if (collision.gameObject.tag == "Player" && stunShot){
				collision.gameObject.GetComponent<MovementScript_C>().Stun();
		}
		
		// but projectiles are destroyed on impact with asteroids
		else if(collision.gameObject.tag != "Asteroid"){ // all other projectiles don't hit asteroids
			ApplyDamage(collision.gameObject);
		}
		
		// Every path that reaches here ends the projectile, even when ApplyDamage has already
		// destroyed it.
		PlayImpactVFX();
		Destroy(gameObject);
	}
}
