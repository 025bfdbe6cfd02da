using UnityEngine;

public class AsteroidScript_C : MonoBehaviour {

	private Component[] myRenderers;
	private Transform myTransform;
	private Rigidbody myRigidBody;
	public bool ringMovement = false;
	private Quaternion deltaRotation;
	private Transform nearestPlayer;
	private Vector3 eulerAngleVelocity = new Vector3(6, 3, 2);
	private bool renderersEnabled = true;
	private float currentDist;
	private float nearestDist = Mathf.Infinity;
	private GameObject[] playerList;
	public bool wrapAround = true;
	
	void Awake () {
		myTransform = transform;
		myRigidBody = rigidbody;
		myRenderers = GetComponentsInChildren<Renderer>();
		FindNearestPlayer();
	}

	// Called once, assigns a random rotation on spawn.
	void Start () {
		transform.rotation = Random.rotation; // Random rotation
		float mySize = Random.Range(0.75F, 1.25F);
		
		// Since we don't want to do an expensive loop every frame, call FindNearestPlayer 1 time per sec
		InvokeRepeating("FindNearestPlayer", 0f, 1f);
	}
	
	void SnapToZ() {// just to be safe, force into the X Y plane
		Vector3 myPosition = myTransform.position;
		myPosition.z = 0;
		myTransform.position = myPosition;
	}
	
	void RingMovement() {
		if(gameObject.transform.position.x > 5) { // We are spinning counter-clockwise, push up on the right and down on the left
			gameObject.rigidbody.AddForce(Vector3.up * 2500);
		}
		else if(gameObject.transform.position.x < -5) {
			gameObject.rigidbody.AddForce(Vector3.up * -2500);
		}
	}
	
	/// <summary>
	/// This is reset each call so a player who moved away can stop being the nearest one. If no
	/// player exists, the previous nearestPlayer is kept.
	/// </summary>
	void FindNearestPlayer () {
		nearestDist = Mathf.Infinity;
		playerList = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject player in playerList) {
			currentDist = Vector3.Distance(transform.position, player.transform.position);
			if(currentDist < nearestDist) {
				nearestPlayer = player.transform;
				nearestDist = currentDist;
			}
		}
	}
	
	void WrapAround () {
		Vector3 myPosition = myTransform.position;
		// The vertical bounds are asymmetric. Crossing 6 x mapSizeY moves the asteroid to
		// -(mapSizeY + 20), well inside the opposite bound, so it does not bounce straight back.
		if(myPosition.y > BaseDesignScript_C.mapSizeY * 6) { // allow a bit of extra space between warp.
			myPosition.y = ((BaseDesignScript_C.mapSizeY * -1) - 20);
		}
		else if(myPosition.y < (BaseDesignScript_C.mapSizeY * -6)) {
			myPosition.y = (BaseDesignScript_C.mapSizeY + 20);
		}
		
		// The re-entry point is 20 units inside the trigger bound, which stops an asteroid from
		// flipping sides every frame.
		if(myPosition.x > (BaseDesignScript_C.mapSizeX + 30)) { // allow a bit of extra space between warp
			myPosition.x = ((BaseDesignScript_C.mapSizeX * -1) - 10);
		}
		else if(myPosition.x < ((BaseDesignScript_C.mapSizeX * -1) - 30)) {
			myPosition.x = (BaseDesignScript_C.mapSizeX + 10);
		}
		myTransform.position = myPosition;
	}
	
	/// <summary>
	/// Asteroids more than 70 units from the nearest player stop spinning and hide their renderers.
	/// The bool keeps the renderer loops from running every frame.
	/// </summary>
	void Update () {
		if(nearestPlayer != null && Vector3.Distance(transform.position, nearestPlayer.position) < 70) {
			deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
			myRigidBody.MoveRotation(rigidbody.rotation * deltaRotation);
			if(!renderersEnabled) {
				foreach (Renderer myRenderer in myRenderers) {
	   				myRenderer.enabled = true;
				}
				renderersEnabled = true;
			}
		}
		else {
			if(renderersEnabled) {
				foreach (Renderer myRenderer in myRenderers) {
	   				myRenderer.enabled = false;
				}
				renderersEnabled = false;
			}
		}
		
		if(wrapAround) {
			WrapAround();
		}
		
		SnapToZ();
	}
}
