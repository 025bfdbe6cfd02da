/******************************************************************************
	GlobalCrimeScript_C
======================================================================
GlobalCrimeScript for Space Miner - Unity version

GlobalCrimeScript_C holds the crime level thresholds and, when a crime is reported,
sends the closest idle cop or has the closest police station spawn a new one.
******************************************************************************/
using UnityEngine;

/// <summary>
/// Keeps the crime level thresholds and assigns cops to criminals, reusing an idle cop before
/// spawning a new one.
/// </summary>
public class GlobalCrimeScript_C : MonoBehaviour {
	// Public variables	
	public float[] crimeLevels = new float[6];

	
	GameObject closest;

	void Awake(){
		// Threshold 0 is just below zero, so any positive rating crosses level 0 and calls a cop
		// on the first offence.
		crimeLevels[0] = -0.1f;
		crimeLevels[1] = 3;
		crimeLevels[2] = 6;
		crimeLevels[3] = 9;
		crimeLevels[4] = 12;
		crimeLevels[5] = 20;
	}
	
	public void CallForBackup(GameObject target){
		GameObject[] allPoliceStations = GameObject.FindGameObjectsWithTag("PoliceStation");
		if (allPoliceStations.Length==0){
			Debug.Log("No police stations found!");
		}
		// Compares squared distances, which orders stations the same way as real distances without
		// a square root.
		float closestSqrDistance = Mathf.Infinity;		// set this to infinity so that the software will only listen to objects that are closer
		Vector3 targetPosition = target.transform.position;
		for (int i=0;i<allPoliceStations.Length;i++){
			Vector3 diff = allPoliceStations[i].transform.position - targetPosition;
			float sqrDistance = diff.sqrMagnitude;
			if (sqrDistance < closestSqrDistance )
			{
				closest = allPoliceStations[i];
				closestSqrDistance = sqrDistance;
			}
		}
		// closest is a field shared with SendClosestIdleCop, which resets it first; a direct call
		// may reuse a stale station.
		if (closest != null){
			closest.GetComponent<PoliceStationScript_C>().SpawnCop(target);
		}
		else{
			Debug.Log("No police stations in the scene, more cops cannot be summoned.");
		}
	}
	
	// Sends the closest cop without a target; if there is none, CallForBackup spawns a new one.
	public void SendClosestIdleCop(GameObject target){
		// Reset here so a cop found by an earlier call is not chosen again.
		closest = null;
		GameObject[] allPolice;
		allPolice = GameObject.FindGameObjectsWithTag("Police");
		if (allPolice.Length==0){
			Debug.Log("No cops found!");
			CallForBackup(target);
			return;
		}
		float closestSqrDistance = Mathf.Infinity;		// set this to infinity so that the software will only listen to objects that are closer
		Vector3 targetPosition = target.transform.position;
		for (int i=0;i<allPolice.Length;i++){
			// Only cops without a target are considered, so a busy cop is never pulled off its
			// chase.
			if (allPolice[i] != null && allPolice[i].GetComponent<PoliceScript_C>().policeTarget==null){
				Vector3 diff = allPolice[i].transform.position - targetPosition;
				float sqrDistance = diff.sqrMagnitude;
				if (sqrDistance < closestSqrDistance )
				{
					closest = allPolice[i];
					closestSqrDistance = sqrDistance;
				}
			}
		}
		if (closest != null){
			Debug.Log("Sending cop from " + closest.name + " to attack " + target.name);
			closest.GetComponent<PoliceScript_C>().policeTarget=target;
		}
		else{
			Debug.Log("CallForBackup");
			// This is for when there are cops, but they're all busy with their own targets...so call center came back no answer...
			CallForBackup(target); // go find some more cops.
		}
	}
	
	// Sends a cop right away; the severity is currently ignored.
	public void PoliceResponse(int severity, GameObject target){
		SendClosestIdleCop(target);
	}
	
	// Raise the perpetrator's crime rating.
	public void Call911(GameObject perp, float stars){
		Debug.Log("911 has been called!");
		RapSheetScript_C rapSheet = perp.GetComponent<RapSheetScript_C>();
		if (rapSheet == null){
			Debug.Log("Attacker has no rap sheet!");
			return;
		}
		rapSheet.IncreaseCrimeRating(stars);
	}
}
