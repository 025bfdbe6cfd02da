using UnityEngine;

public class CometMovementScript_C : MonoBehaviour {

	private Rigidbody myRigidbody;
	public float birthTime;
	public float addForce = 450;
	public float lifeSpan = 60; // Should a comet no longer be in play, we destory it after this many seconds
	
	void Awake() {
		myRigidbody = rigidbody;
		birthTime = Time.timeSinceLevelLoad;
	}
	
	/// <summary>
	/// Hitting an immortal object kills the comet immediately, so it cannot pass through the play
	/// area.
	/// </summary>
	void OnCollisionEnter (Collision collision) {
		// Fix for weird bug where comets do a 'turbo death' and continue through the playing space
		if(collision.transform.root.GetComponent<HealthScript_C>() != null && collision.transform.root.GetComponent<HealthScript_C>().isImmortal) {
			gameObject.GetComponent<HealthScript_C>().Death();
		}
	}
	
	void Start () {
	}
	
	void FixedUpdate () {
		myRigidbody.AddForce(transform.forward * addForce);
		// lifeSpan is counted from Awake, so a comet is destroyed after 60 seconds even if it
		// never collides.
		if(birthTime + lifeSpan < Time.timeSinceLevelLoad) {
			gameObject.GetComponent<HealthScript_C>().Death();
		}
	}
}
