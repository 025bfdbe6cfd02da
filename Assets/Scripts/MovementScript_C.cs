using UnityEngine;
using System.Collections;

/// <summary>
/// Reads one gamepad, picked by playerNumber, and drives the ship's rigidbody; player 4 can also
/// use keyboard and mouse when the KeyboardControlsOnOff pref is 1.
/// </summary>
public class MovementScript_C : MonoBehaviour 
{

	GameObject myCamera;
	float lh;
	float lv;
	float rh;
	float rv;
	/// <summary>
	/// Holds a time 0.15 s after the right stick was last centred; firing waits until this has
	/// passed, so a flick of the stick turns the ship before it shoots.
	/// </summary>
	float lastTimeBothSticksWereReleased;

	string myLeftHoriz;
	string myLeftVert;
	string myRightHoriz;
	string myRightVert;

	string myAButton;
	string myBButton;
	string myXButton;
	string myYButton;

	string myRightBumper;
	string myLeftBumper;

	float stunTime;

	//The number of the player that uses this.  This is set in to the ship's prefab by Main_Control.
	public int playerNumber = 1;
	public int maxThrust = 600; // Max thrust to apply to rigidbody
	public int boostStrength = 1000;
	InventoryScript_C myInventoryScript; // The ship's inventory, to be used in special controls

	void Awake()
	{
		myInventoryScript = GetComponent<InventoryScript_C>();
	}

	// Use this for initialization
	void Start () 
	{
		//Find the appropriate camera to shake
		if (playerNumber == 1)
		{
			myCamera = GameObject.Find("PlayerOneCamera");
		}
		else if (playerNumber == 2)
		{
			myCamera = GameObject.Find ("PlayerTwoCamera");
		}
		else if (playerNumber == 3)
		{
			myCamera = GameObject.Find ("PlayerThreeCamera");
		}
		else
		{
			// Any playerNumber other than 1 to 3 takes the player four camera, so an out-of-range
			// number still finds a camera.
			myCamera = GameObject.Find ("PlayerFourCamera");
		}

		OuyaInput.SetContinuousScanning(true);
        // With a circular clip deadzone of 0.5, small stick deflections read as zero, which lets
        // the right-stick check below test for exact zero.
        OuyaInput.SetDeadzone(DeadzoneType.CircularClip, 0.5f);

		OuyaInput.UpdateControllers();
	}

	void OnCollisionEnter()
	{
	}

	public void Stun()
	{
		// Sets an expiry time one second ahead.
		stunTime = Time.timeSinceLevelLoad + 1.0f;
	}

	//Boosts my object in the direction of the left stick!
	private void Boost()
	{
		Vector3 boostDirection = new Vector3(lh, lv, 0);
		// Normalized, so boost strength does not depend on how far the stick is pushed; with the
		// stick centred the vector is zero and no force is applied.
		rigidbody.AddForce(boostDirection.normalized * boostStrength * Time.deltaTime);
	}

	//Update the local values to mirror the input sticks' values
	void CheckStickPositions()
	{
		// A playerNumber outside 1 to 4 matches no branch, and the previous stick values stay in
		// place.
		if (playerNumber == 1)
		{
			lh = OuyaInput.GetAxis(OuyaAxis.LX, OuyaPlayer.P01);
			lv = OuyaInput.GetAxis(OuyaAxis.LY, OuyaPlayer.P01);
			
			rh = OuyaInput.GetAxis(OuyaAxis.RX, OuyaPlayer.P01);
			rv = OuyaInput.GetAxis(OuyaAxis.RY, OuyaPlayer.P01);
		}
		else if (playerNumber == 2)
		{
			lh = OuyaInput.GetAxis(OuyaAxis.LX, OuyaPlayer.P02);
			lv = OuyaInput.GetAxis(OuyaAxis.LY, OuyaPlayer.P02);

			rh = OuyaInput.GetAxis(OuyaAxis.RX, OuyaPlayer.P02);
			rv = OuyaInput.GetAxis(OuyaAxis.RY, OuyaPlayer.P02);
		}
		else if (playerNumber == 3)
		{
			lh = OuyaInput.GetAxis(OuyaAxis.LX, OuyaPlayer.P03);
			lv = OuyaInput.GetAxis(OuyaAxis.LY, OuyaPlayer.P03);

			rh = OuyaInput.GetAxis(OuyaAxis.RX, OuyaPlayer.P03);
			rv = OuyaInput.GetAxis(OuyaAxis.RY, OuyaPlayer.P03);
		}
		else if (playerNumber == 4)
		{
			lh = OuyaInput.GetAxis(OuyaAxis.LX, OuyaPlayer.P04);
			lv = OuyaInput.GetAxis(OuyaAxis.LY, OuyaPlayer.P04);

			rh = OuyaInput.GetAxis(OuyaAxis.RX, OuyaPlayer.P04);
			rv = OuyaInput.GetAxis(OuyaAxis.RY, OuyaPlayer.P04);
		}

	}

	private IEnumerator DropAllInventory()
	{
		// Pickup stays off for one second so the ship does not at once collect the cargo it just
		// dropped.
		myInventoryScript.isReadyToPickup = false;
		myInventoryScript.DropAllInventory();
		myInventoryScript.EmptyInventory();

		yield return new WaitForSeconds(1);

		myInventoryScript.isReadyToPickup = true;
	}

	public void Recoil()
	{
		rigidbody.AddForce(transform.forward * maxThrust * Time.deltaTime * -1.5f);
	}

	public void CameraShake(float amount)
	{
		if (myCamera != null)
		{
			// Shake is skipped when the camera sits exactly on the ship in x or y.
			if (myCamera.transform.position.x != transform.position.x &&
			    myCamera.transform.position.y != transform.position.y)
			{
				Vector3 cameraPos = myCamera.transform.position;
				cameraPos.x += Random.Range(amount * -1, amount);
				cameraPos.y += Random.Range(amount * -1, amount);

				myCamera.transform.position = cameraPos;
			}
		}
	}

	//Movement
	void Movement(Vector3 movementDirection)
	{
		// Forces are scaled by Time.deltaTime, so changing the fixed timestep changes how strong
		// the ship's thrust feels.
		rigidbody.AddForce(movementDirection.normalized * maxThrust * Time.deltaTime);
	}

	private void CheckControllerInputs()
	{
		// Get value from analog stick input
		CheckStickPositions();

		Vector3 movementVector = new Vector3(lh, lv, 0);
		Vector3 targetingVector = new Vector3(rh, rv, 0);

		Movement(movementVector);


		//Check if right stick is being used
		if (rh == 0 && rv == 0)
		{
			//Point towards direction we're moving
			transform.LookAt(transform.position + movementVector, Vector3.forward);
			// Re-armed every frame the right stick is centred, so the delay counts from the moment
			// aiming starts.
			lastTimeBothSticksWereReleased = Time.timeSinceLevelLoad + 0.15f;
		}
		else 
		{
			transform.LookAt(transform.position + targetingVector, Vector3.forward);

			if (Time.timeSinceLevelLoad > lastTimeBothSticksWereReleased)
			{
				gameObject.GetComponent<WeaponScript_C>().FireProjectile();
			}
		}

		//System button functions - Return to select screen, used for windows testing purposes at the moment (it's messy)
		//so added the Input.GetKeyUp part for Windows.
		if (OuyaInput.GetButtonUp(OuyaButton.SYSTEM, OuyaPlayer.P01) ||
		    OuyaInput.GetButtonUp(OuyaButton.SYSTEM, OuyaPlayer.P02) ||
		    OuyaInput.GetButtonUp(OuyaButton.SYSTEM, OuyaPlayer.P03) ||
		    OuyaInput.GetButtonUp(OuyaButton.SYSTEM, OuyaPlayer.P04) ||
		    Input.GetKeyUp (KeyCode.Escape))
		{
			Debug.Log ("Someone pressed system button!  Returning to character select!");
			Application.LoadLevel(2);
		}
		
		//Player-specific controls
		if (playerNumber == 1)
		{
			
			if (OuyaInput.GetButton(OuyaButton.A, OuyaPlayer.P01)) // A
			{
				Boost ();
			}
			
			  // Y
			if (OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P01) || Input.GetKeyUp (KeyCode.End))
			{
				if (myInventoryScript != null)
				{
					StartCoroutine(DropAllInventory());
				}
				else
				{
					print (this.gameObject.name + "'s myInventoryScript_C not assigned.");
				}
			}
		}
		else if (playerNumber == 2)
		{
			if (OuyaInput.GetButton(OuyaButton.A, OuyaPlayer.P02)) // A
			{
                Boost();
			}
			
			if (OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P02)) // Y
			{
				if (myInventoryScript != null)
				{
					StartCoroutine(DropAllInventory());
				}
				else
				{
					print (this.gameObject.name + "'s myInventoryScript_C not assigned.");
				}
			}
		}
		else if (playerNumber == 3)
		{
			if (OuyaInput.GetButton(OuyaButton.A, OuyaPlayer.P03)) // A
			{
                Boost();
			}
			
			if (OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P03)) // Y
			{
				if (myInventoryScript != null)
				{
					StartCoroutine(DropAllInventory());
				}
				else
				{
					print (this.gameObject.name + "'s myInventoryScript_C not assigned.");
				}
			}
		}
		else if (playerNumber == 4)
		{
			if (OuyaInput.GetButton(OuyaButton.A, OuyaPlayer.P04)) // A
            {
                Boost();
			}
			
			if (OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P04)) // Y
			{
				if (myInventoryScript != null)
				{
					StartCoroutine(DropAllInventory());
				}
				else
				{
					print (this.gameObject.name + "'s myInventoryScript_C not assigned.");
				}
			}
		}

	}


	private void KeyboardShipFacing()
	{
		//w == top
		if (Input.GetKey (KeyCode.W))
		{
			// Euler angles chosen so the ship's forward axis points along the screen direction;
			// each diagonal replaces the straight rotation set just before.
			transform.rotation = Quaternion.Euler(270,180,0);
			//wa == top left
			if (Input.GetKey (KeyCode.A))
			{
				transform.rotation = Quaternion.Euler(320,270,270);
			}
			//wd == top right
			else if (Input.GetKey (KeyCode.D))
			{
				transform.rotation = Quaternion.Euler(320,90,90);			
			}
		}			
		//s == bottom
		else if (Input.GetKey (KeyCode.S))
		{
			transform.rotation = Quaternion.Euler(90,0,0);
			//sa == bottom left
			if (Input.GetKey (KeyCode.A))
			{
				transform.rotation = Quaternion.Euler(45,270,270);
			}
			//sd == bottom right
			else if (Input.GetKey (KeyCode.D))
			{				
				transform.rotation = Quaternion.Euler(45,90,90);
			}				
		}
		//a == left
		else if (Input.GetKey (KeyCode.A))
		{			
			transform.rotation = Quaternion.Euler(0,270,270);
		}
		//d == right
		else if (Input.GetKey (KeyCode.D))
		{
			transform.rotation = Quaternion.Euler(0,90,90);
		}
	}


	private void KeyboardControls()
	{
		// Distance from the camera to the z = 0 play plane, assuming the camera sits on negative
		// z, so the mouse maps onto the plane the ships move in.
		float depth = Camera.main.transform.position.z * -1;
		Vector3 targetPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, depth));
		
		KeyboardShipFacing();
		
		//WASD functions - ultimate takeover of A/S/D/F controls
		if (Input.GetKey(KeyCode.W))
		{
			rigidbody.AddForce(Vector3.up * maxThrust * Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.S))
		{
			rigidbody.AddForce(Vector3.down * maxThrust * Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.A))
		{
			rigidbody.AddForce(Vector3.left * maxThrust * Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.D))
		{
			rigidbody.AddForce(Vector3.right * maxThrust * Time.deltaTime);
		}
		
		//Left mouse button: force firing in the mouse direction
		if (Input.GetKey(KeyCode.Mouse0))
		{
			//FIRE FIRE FIRE FIRE FIRE                     - The good stuff
			transform.LookAt(targetPosition, Vector3.forward);
			gameObject.GetComponent<WeaponScript_C>().FireProjectile();
		}
		
		//Dropoff teleporter - located on spacebar.
		if (Input.GetKeyUp(KeyCode.Space))
		{
			StartCoroutine(DropAllInventory());
		}
	}

	void FixedUpdate() 
	{
		// Input is polled in FixedUpdate, so GetButtonUp and GetKeyUp may miss a release that
		// happens between physics steps.
		OuyaInput.UpdateControllers();

		// A stun shot leaves the pad and keyboard commands alone until stunTime has passed.
		if (Time.timeSinceLevelLoad < stunTime)
		{
			return;
		}

		CheckControllerInputs();

		//We only want keyboard controls to be used with the 4th player so that debug playing is easy.
		if (playerNumber == 4 && PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1)
		{
			KeyboardControls ();
		}

	}
}
