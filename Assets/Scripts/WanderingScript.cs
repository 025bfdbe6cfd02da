using UnityEngine;

public class WanderingScript : MonoBehaviour 
{
	public float speed = 0.05f;
	private float currentSpeed;
	private Vector3 waypoint;
	private float waypointChangeDelay = 15.0f;
	private float nextWaypointTime;
	
	public void Start () 
	{
	}
	
	public void ResetWaypointTime()
	{
		nextWaypointTime = Time.timeSinceLevelLoad + waypointChangeDelay;
	}
	
	public void Wander()
	{
		// Random point within 60 units of (10, 10), flattened onto z = 0.
		waypoint = Random.insideUnitSphere * 60;
		waypoint = waypoint + new Vector3 (10, 10, 0);
		waypoint.z = 0;
		transform.LookAt (waypoint);
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Anything hit along the line from just ahead of the object picks a new waypoint instead
		// of moving.
		if (!Physics.Linecast(transform.position + transform.TransformDirection(Vector3.forward) * 1.1f, waypoint))
			transform.position += transform.TransformDirection(Vector3.forward) * speed;
		else
			Wander();
		
		// Within 3 units counts as arrived.
		if ((transform.position - waypoint).magnitude < 3)
		{
			Wander ();
			ResetWaypointTime();
		}
		
		// nextWaypointTime starts at 0, so the first waypoint is chosen almost at once. After that
		// a new one is chosen every 15 s even if unreached.
		if (Time.timeSinceLevelLoad > nextWaypointTime)
		{
			Wander ();
			ResetWaypointTime();	
		}
	}
}
