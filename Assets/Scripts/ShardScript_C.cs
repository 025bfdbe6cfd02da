/*
 * A collectable shard. Start frees any shard without a parent and bumps EconomyScript_C's static
 * count for its colour. Freedom detaches it, turns on solid, non-kinematic physics and locks it to
 * z = 0. Projectile hits push it; a Star hit, or a projectile hit on a mortal explosive shard,
 * destroys it, pushing nearby bodies first when it is explosive.
 */
using UnityEngine;

public class ShardScript_C : MonoBehaviour {

	//Public Variables
	public bool isFree = false;
	public float myValue = 10.0f;

	public bool isImmortal = true; //Can this shard be shot/exploded?
	public BaseDesignScript_C.PickupTypes myType;
	public AudioClip[] pickupSFX;

	//Private Variables
	private Transform myTransform;
	private bool isExplosive = false;
	private float explosionRadius = 5.0f;
	private float power = 10.0f;
	//Start is called after all children attached

	void Start(){
		myTransform = this.gameObject.transform;
		if(myTransform.parent == null){
			Freedom();
		}
		IncrementShardCount();
	}

	void IncrementShardCount(){
		// Types other than these four are not counted.
		if(myType == BaseDesignScript_C.PickupTypes.Reddium){
			EconomyScript_C.redShardCount++;
		} else if(myType == BaseDesignScript_C.PickupTypes.Blutonium){
			EconomyScript_C.blueShardCount++;
		} else if(myType == BaseDesignScript_C.PickupTypes.Yeller){
			EconomyScript_C.yellowShardCount++;
		} else if(myType == BaseDesignScript_C.PickupTypes.Verdine){
			EconomyScript_C.greenShardCount++;
		}
	}

	//Enable falling and diable trigger
	public void Freedom(){
		rigidbody.isKinematic = false;
		gameObject.collider.enabled = true;
		gameObject.collider.isTrigger = false;
		if(gameObject.transform.parent!=null){
			myTransform.parent = null;
		}
		isFree = true;
		//Clean up shard placement for consistency
		Vector3 temp = gameObject.transform.position;
		temp.z = 0;
		transform.position = temp;
		// Snapping to z = 0 first and then freezing Z keeps every free shard on the play plane.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
	}

	//Shard interactions with other game objects
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Projectile"){
			// Integer ranges give 40 to 49 on each axis.
			rigidbody.AddForce(Random.Range(40, 50), Random.Range(40, 50), Random.Range(40, 50));
			//Chaos ensues, Dimension's end near
			if(!isImmortal && isExplosive){
				Explode();
			} 
		} else if(collision.gameObject.tag == "Star"){
			Explode();
		}
	}

	void Explode(){
		if(isExplosive){
			Vector3 pos = transform.position;
			// Bodies within radius 5 get force 10 with upward modifier 3; colliders without a
			// rigidbody are skipped.
			Collider[] hitColliders = Physics.OverlapSphere(pos, explosionRadius);
			for(int i = 0; i < hitColliders.Length; i++){
				if (!hitColliders[i])
					continue;
				if (hitColliders[i].rigidbody)
					hitColliders[i].rigidbody.AddExplosionForce(power, pos, explosionRadius, 3.0f);			
			}
		}
		Destroy(this.gameObject);
	}
	
	public void PlayPickupSound(){
		if (pickupSFX != null && pickupSFX.Length > 0) {
			// Uses myTransform, so this needs Start to have run first.
			MultiAudioSource.PlayClipAtPoint(pickupSFX[Random.Range(0,pickupSFX.Length)], myTransform.position);
		}
	}
}
