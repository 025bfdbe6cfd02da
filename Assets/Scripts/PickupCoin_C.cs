/*
 * A spinning coin kept at z = 0: once a short spawn delay has passed, a body with a
 * PlayerWalletScript_C that touches it gets its value, a random clip plays and the coin is
 * destroyed; Enemy-tagged bodies destroy it too.
 */
using UnityEngine;

public class PickupCoin_C : MonoBehaviour
{
	public AudioClip[] pickupSound;
	public GameObject cashEffect;
	public float myCashValue = 1f;

	private PlayerWalletScript_C yourWallet;
	/// <summary>
	/// A coin spawned at 10.0 s can only be taken after 10.5 s.
	/// </summary>
	private float activationDelay = 0.5f; //amount of time player cannot pick up spawned cash 
	private float startTime;
	private float myRotationSpeed;
	private Transform myTransform;

	void Start()
	{

		myTransform = this.gameObject.transform;
		startTime = Time.timeSinceLevelLoad;
		this.transform.rotation = Random.rotation;
		// Integer Random.Range excludes the top, so speeds run 60 to 99 degrees per second.
		myRotationSpeed = Random.Range (60, 100);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Enemy") {
			// Destroy waits until the end of the frame, so the wallet check below still runs.
			Destroy(this.gameObject);
		}

		yourWallet = collision.gameObject.GetComponent<PlayerWalletScript_C>();
		if (yourWallet != null && Time.timeSinceLevelLoad > startTime + activationDelay) {
			yourWallet.AddCash(myCashValue);
			if(pickupSound != null && pickupSound.Length > 0){
				MultiAudioSource.PlayClipAtPoint(pickupSound[Random.Range(0, pickupSound.Length)], this.gameObject.transform.position, 0.25f);
			} else {
				print("ERROR! " + this + "has no pickup sound!");
			}
			Destroy(this.gameObject);
		}
	}

	void SnapToZ(){
		Vector3 temp = myTransform.position;
		temp.z = 0;
		myTransform.position = temp;
	}

	void FixedUpdate(){
		SnapToZ();
	}

	void Update () 
	{
		this.transform.Rotate (Vector3.right * Time.deltaTime * myRotationSpeed);
	}
}
