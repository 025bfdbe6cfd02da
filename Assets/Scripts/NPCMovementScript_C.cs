using UnityEngine;

/// <summary>
/// Pushes the rigidbody toward myDestination and turns toward it, or toward shootTarget while
/// strafing.
/// </summary>
public class NPCMovementScript_C : MonoBehaviour {
	
	public float speed = 7f;
	public float turnSpeed = 11f;
	public float leashRange = 8f;
	
	public bool collisionCourse;
	
	Transform myTransform;
	Vector3 moveDirection;
	public Vector3 myDestination;
	float angle;
	float distanceToDestination;

	public bool isStrafing;
	public Vector3 shootTarget;
	
	void Awake()
	{
		myTransform = gameObject.transform;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetDestination(Vector3 newDestination, bool approachType)
	{
		myDestination = newDestination;
		collisionCourse = approachType;
	}
	
	void LookAtTarget(Vector3 target)
	{
		Quaternion rotation = Quaternion.LookRotation(target - transform.position, Vector3.forward);
		// Turn rate is proportional to the step time, for example 11 * 0.02 gives a 22% slerp per
		// step.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * turnSpeed);
	}
	
	void MoveTowardDestination()
	{
		Vector3 moveDirection = myDestination - myTransform.position;
		moveDirection = moveDirection.normalized;
		rigidbody.AddForce(moveDirection * speed);
	}

	// FixedUpdate is called once per physics step, so the push does not grow with the frame rate
	void FixedUpdate () 
	{
		// Vector3.zero means no destination, so the world origin itself can never be a target.
		if (myDestination != Vector3.zero)
		{
			distanceToDestination = Vector3.Distance(myTransform.position, myDestination);
			// collisionCourse keeps the NPC moving even inside the leash range, so it can run into
			// a pickup.
			if (distanceToDestination > leashRange || collisionCourse)
			{
				MoveTowardDestination();
			}
			//Don't look at the asteroid when I'm trying to get back to base.  Can I get a damn cookie?!
			if (!isStrafing)
			{
				LookAtTarget(myDestination);
			}
			else
			{
				LookAtTarget(shootTarget);
			}
		}
	}
}
