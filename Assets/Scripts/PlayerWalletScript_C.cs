/******************************************************************************
	PlayerWalletScript_C
======================================================================
PlayerWalletScript for Space Miner - Unity version

PlayerWalletScript_C records and keeps track of a given player's money, displays text
that is relevant to a player's context or state in a game, and cues cash-based 
audio and visual effects. 
******************************************************************************/
using UnityEngine;

/// <summary>
/// Holds one player's cash as a float and drives the cash display, the context text lines and the
/// money in or money out effects.
/// </summary>
public class PlayerWalletScript_C : MonoBehaviour {
	// Public GUIText Gameobjects
	public GUIText cashGUI;	// cash display GUI
	public GUIText contextGUI;	// context quips GUI
	public GUIText contextGUIsmall;
	// Public Variables
	public int myStartingCash;					// player's starter amount of cash
	public float myCash;						// amount that gets displayed
	public GameObject positiveCashEffect;		// prefab for VFX when getting cash
	public GameObject negativeCashEffect;		// prefab for VFX when losing cash
	
	// Assign these in the Inspector to give each one a unique sound
	public AudioClip[] moneyInSFX = new AudioClip[1];
	public AudioClip[] moneyOutSFX = new AudioClip[1];

	// Private variables
	private float defaultCashFontSize;
	private float defaultContextFontSize;
	private bool doesTextPop;

	
	void Awake(){
		// Done in Awake so the starting cash is set before other scripts' Start can read or change
		// myCash.
		myCash=myStartingCash;
	}

	// Use this for initialization
	void Start () {
		ClearContextText();
		// Font sizes are read in Start, so cashGUI and contextGUI must be assigned in the
		// Inspector or this throws.
		defaultCashFontSize = cashGUI.fontSize;
		defaultContextFontSize = contextGUI.fontSize;
	}
	
	public void PayFine() {
		// The fine never takes the wallet below zero; if the player cannot cover it, the balance
		// is set to 0.
		if(myCash>EconomyScript_C.respawnPrice){
			myCash-=EconomyScript_C.respawnPrice;
		}
		else{
			myCash=0;
		}	
	}
	
	void PlayPositiveCashEffect(){	
		if (positiveCashEffect!=null){
			Instantiate(positiveCashEffect, transform.position, Quaternion.identity);
			PlayMoneyInSFX();
		}
	}
	
	void PlayNegativeCashEffect(){	
		if (negativeCashEffect!=null){
			Instantiate(negativeCashEffect, transform.position, Quaternion.identity);
			PlayMoneyOutSFX();
		}
	}
	
	public void PlayMoneyInSFX(){
		// Only slot 0 is checked, so any later empty slot in the array can still be picked at
		// random.
		if (moneyInSFX[0] != null){
			int decision = Random.Range(0,moneyInSFX.Length);
			
			MultiAudioSource.PlayClipAtPoint(moneyInSFX[decision], gameObject.transform.position, 0.25f);
		}
		else{
			print ("AUDIO ERROR!\nPlease set sound in " + this);
		}
	} 
	
	public void PlayMoneyOutSFX(){
		if (moneyOutSFX[0] != null){
			int decision = Random.Range(0,moneyOutSFX.Length);
				
			MultiAudioSource.PlayClipAtPoint(moneyOutSFX[decision], gameObject.transform.position, 0.25f);
		}
		else{
			print ("AUDIO ERROR!\nPlease set sound in " + this);
		}
	} 
	
	public void AddCash(float amount){
		myCash+=amount;
		
		if (doesTextPop){
			print ("fix meee");
		}
		
		// Zero changes the balance with no effect; the sign picks which effect plays.
		if (amount>0){
			PlayPositiveCashEffect();
		}
		else if (amount<0){
			PlayNegativeCashEffect();
		}
	}
	
	public void ClearContextText(){
		contextGUI.text = string.Empty;
		contextGUIsmall.text = string.Empty;
	}
	
	public void SetContextText(string newString, bool pop){
		// Rewrites the text, and pops it, only when it changes, because OnTriggerStay calls this
		// every physics step.
		if (contextGUI.text!=newString){
			contextGUI.text=newString;
			if (pop){
				PopContextText();
			}
		}
	}
	
	public void SetContextSmallText(string newString){
		if (contextGUIsmall.text!=newString){
			contextGUIsmall.text=newString;
		}
	}
	
	public void PopContextText(){
	}

	// Update is called once per frame
	void Update () {
		if (cashGUI != null){
			// Comparing a float to exactly 0 means only an exact zero balance uses the plain "$0".
			if (myCash!=0){
				cashGUI.text = "$" + myCash;
			}
			else{
				// Doesn't need the decimal point because there are no minerals that cost cents.  
				// Also, four decimal places is needlessly silly.
				cashGUI.text = "$" + 0;
			}
			
			if (doesTextPop){
				Debug.Log("Fix this text popping shit.");
			}
		}
		else{
			print ("cashGUI not assigned in the Inspector!");
		}
	}
}
