/******************************************************************************
	RapSheetScript_C
======================================================================
RapSheetScript for Space Miner - Unity version

RapSheetScript_C handles crime rating; it calls in the police to respond to crimes against humanity,
and it keeps track of records against a player for engaging in crimes against humanity.
******************************************************************************/
using UnityEngine;

/// <summary>
/// Crime record on a player; raising it past a threshold makes the police respond.
/// </summary>
public class RapSheetScript_C : MonoBehaviour {	
	// Public Variables
	public float crimeRating;
	public int currentCrimeLevel=-1;
	
	// Private variables
	GlobalCrimeScript_C theGCS_C;
	
	void Awake(){
		FindGlobalCrimeScript();
	}
	
	void FindGlobalCrimeScript(){
		// Depends on a scene object named exactly "DesignSettings"; if it is missing, Find returns
		// null and this line throws before the check below.
		theGCS_C = GameObject.Find("DesignSettings").GetComponent<GlobalCrimeScript_C>();
		if (theGCS_C == null){
			Debug.Log ("BIG ERROR!  Can't find GlobalCrimeScript_C!\nDid you rename the DesignSettings g.o.?");
		}
	}
	
	// Paying the fine off clears the rap sheet
	public void ClearRapSheet(){
		// Back to -1 so the next offence crosses level 0 again.
		currentCrimeLevel = -1;
		crimeRating = 0;
	}

	// If we're adding stars to our crime rating...
	public void IncreaseCrimeRating(float stars){
		Debug.Log("Increasing crime rating for " + name);
		crimeRating += stars;
		// if the crime rating has passed a threshold crossing, and if we are bumping against a new high score...
		for (int i=0;i<theGCS_C.crimeLevels.Length;i++){
			// Advances at most one level per call, even when a large stars value crosses several
			// thresholds; each advance sends one cop.
			if (crimeRating > theGCS_C.crimeLevels[i] && currentCrimeLevel<i) {
  				currentCrimeLevel++;
				theGCS_C.PoliceResponse(currentCrimeLevel,gameObject);
				return;
			}
		}
	}
}
