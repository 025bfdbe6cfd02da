/*
 * Spins the object by rotationSpeed degrees on each physics step about the named axis while
 * isRotating is set, after Start sets its z position to 0.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour 
{
	public bool isRotating = false;
	public string rotationAxis = "z";
	public float rotationSpeed = 0.1f;
	
	private Transform myTransform;
	
	public void Start () 
	{
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
		myTransform = gameObject.transform;
	}
	
	public void FixedUpdate ()
	{
		if (isRotating)
		{
			// Only lowercase "x", "y" or "z" match; any other value just prints a message.
			if (rotationAxis == "x")
				myTransform.Rotate(rotationSpeed, 0, 0);
			else if (rotationAxis == "y")
				myTransform.Rotate(0, rotationSpeed, 0);
			else if (rotationAxis == "z")
				myTransform.Rotate(0, 0, rotationSpeed);
			else
				print ("Not rotating since rotationAxis is set incorrectly.");
		}
	}
}
