using UnityEngine;

/// <summary>
/// Orbits its object around the world origin on the y axis at a per-instance random speed.
/// </summary>
public class RotateAroundScript : MonoBehaviour {
	
	//These specify the random range of the speed at which the asteroid revolves
	private float mySpeed;
	private float minSpeed = 7.5f;
	private float maxSpeed = 10.0f;
	
	void Start(){
		mySpeed = Random.Range(minSpeed, maxSpeed);
	}//END Start
	
	void OnCollisionEnter(){
			
	}//END OnCollisionEnter
	
	
	void FixedUpdate(){
		// This is applied in FixedUpdate, where deltaTime is the fixed step, so the speed is in
		// degrees per second.
		transform.RotateAround(Vector3.zero, Vector3.up, mySpeed*Time.deltaTime);
	}//END FixedUpdate
	
}//END RotateAroundScript
