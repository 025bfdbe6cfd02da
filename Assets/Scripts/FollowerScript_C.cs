using UnityEngine;

/// <summary>
/// Steers this NPC toward myBoss every frame; with no boss set it does nothing.
/// </summary>
public class FollowerScript_C : MonoBehaviour {

	public GameObject myBoss; // What I'm following
	NPCMovementScript_C myNPCMovementScript; 

	// Use this for initialization
	void Start () {

		myNPCMovementScript = gameObject.GetComponent<NPCMovementScript_C>();
	
	}

	public void SetBoss(GameObject newBoss)
	{
		myBoss = newBoss;
	}

	// Update is called once per frame
	void Update () {

		if (myBoss != null)
		{
			// approachType false lets NPCMovementScript stop within its leash range of the boss.
			myNPCMovementScript.SetDestination(myBoss.transform.position, false);
		}

	}
}
