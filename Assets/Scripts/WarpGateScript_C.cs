/*
 * A paid teleporter linked to a sister gate. While a Player-tagged collider stays in the trigger,
 * the gate flags which of four player slots is inside and shows the warp price or the cooldown
 * through that player's wallet; leaving clears both. In Update an O release from a flagged player
 * charges EconomyScript_C.warpPrice if affordable, moves them to the sister gate and starts
 * cooldowns on both gates.
 */
using UnityEngine;

public class WarpGateScript_C : MonoBehaviour {
	
	/// <summary>
	/// Without a sister gate the trigger shows nothing and transactions only print a message; Start
	/// reports it too.
	/// </summary>
	public GameObject mySisterGate = null;
	public AudioClip warpSound;
	
	private ParticleSystem myParticleSystem;
	
	private bool isPlayerOneInGate = false;
	private bool isPlayerTwoInGate = false;
	private bool isPlayerThreeInGate = false;
	private bool isPlayerFourInGate = false;
	
	private GameObject playerOne;
	private GameObject playerTwo;
	private GameObject playerThree;
	private GameObject playerFour;
	private GameObject guest;
	
	private float warpgateCooldown = 5.0f; //Warpgates are temporarily unusable after a use. 
	/// <summary>
	/// Starting at -1 makes the gate ready from the first frame, since timeSinceLevelLoad never
	/// goes below 0.
	/// </summary>
	private float activationTime = -1.0f; //Cooldown should end when time hits this number.
	private float cooldownTime;
		
	// Use this for initialization
	void Start () {
		myParticleSystem = this.gameObject.particleSystem;
		myParticleSystem.Play();
		if(null == mySisterGate){
			print ("ERROR!\nWarp gate at " + this.transform.position + " has no destination!");
		}
	}
	
	void OnTriggerStay(Collider collider){
		// The tag is checked on the touching collider but the slot comes from its root's
		// MovementScript_C; any playerNumber other than 1 to 3 lands in slot four.
		if ((((collider.gameObject.tag == "Player")) && (mySisterGate != null))) {
			if (collider.transform.root.gameObject.GetComponent<MovementScript_C> ().playerNumber == 1) {
				isPlayerOneInGate = true;
				playerOne = collider.transform.root.gameObject;
			} else if (collider.transform.root.gameObject.GetComponent<MovementScript_C> ().playerNumber == 2) { 
				isPlayerTwoInGate = true;
				playerTwo = collider.transform.root.gameObject;
			} else if (collider.transform.root.gameObject.GetComponent<MovementScript_C> ().playerNumber == 3) { 
				isPlayerThreeInGate = true;
				playerThree = collider.transform.root.gameObject;
			} else {
				isPlayerFourInGate = true;
				playerFour = collider.transform.root.gameObject;
			}
				//Display Price Until Use
			if (Time.timeSinceLevelLoad > activationTime) {		//Warp gate is ready to be used (Time has passed since activation		

				collider.transform.root.gameObject.GetComponent<PlayerWalletScript_C> ().SetContextText ("Warp: $" + EconomyScript_C.warpPrice, true);	
			} else {
				// cooldownTime is refreshed in Update, so the number shown may lag one frame.
				collider.transform.root.gameObject.GetComponent<PlayerWalletScript_C> ().SetContextText ("Cooldown: " + cooldownTime +"s", false);	// Warp gate is not ready.
			}		
		}
		else {
		}
	}
	
	void OnTriggerExit(Collider collider){
		// Here the root's tag is checked, unlike OnTriggerStay, which checks the collider's own
		// tag.
		if(collider.transform.root.gameObject.tag == "Player"){
			collider.transform.root.gameObject.GetComponent<PlayerWalletScript_C>().ClearContextText();
			if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber == 1){
				isPlayerOneInGate = false;
				} else if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber ==2){
					isPlayerTwoInGate = false;
				} else if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber ==3){
					isPlayerThreeInGate = false;
				} else {
					isPlayerFourInGate = false;
				}
		}
	}
	
	void TransactWithCustomer(GameObject player){
		if(mySisterGate != null){
			// Cash equal to the price is enough: 10 cash at price 10 warps and leaves 0.
			if(player.GetComponent<PlayerWalletScript_C>().myCash >= EconomyScript_C.warpPrice){//Add the warp-changing fee
				player.GetComponent<PlayerWalletScript_C>().myCash -= EconomyScript_C.warpPrice;
				TeleportCustomer(player);
				ResetCooldown();
			}
		}
		else
			{
			print ("No matching warp gate!");
			}
	}
	
	void TeleportCustomer(GameObject player){
		// Cooling down the destination too stops the player warping straight back from it for five
		// seconds.
		mySisterGate.GetComponent<WarpGateScript_C>().ResetCooldown();
		player.transform.position = mySisterGate.transform.position;
		PlaySound();
		
	}
	
	void ResetCooldown(){
		// A use at 12.3 s keeps the gate closed until after 17.3 s.
		activationTime = warpgateCooldown + Time.timeSinceLevelLoad;
	}
	
	void PlaySound(){
		if(warpSound != null){
			MultiAudioSource.PlayClipAtPoint(warpSound, mySisterGate.transform.position);
		}
	}
	
	void Update(){
		//Math to check cooldown time
		cooldownTime = Mathf.Round (Time.timeSinceLevelLoad - activationTime) * -1;
		// Particles run only while the gate is ready.
		if(Time.timeSinceLevelLoad > activationTime && myParticleSystem.isPlaying == false){
			myParticleSystem.Play();
		} else if (Time.timeSinceLevelLoad < activationTime && myParticleSystem.isPlaying == true){
				myParticleSystem.Stop ();
			}
		// Presses are read in Update, so each release is seen once, whatever the physics steps.
		if(OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P01) && isPlayerOneInGate == true)
		{
			TransactWithCustomer(playerOne);
		}
		if(OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P02) && isPlayerTwoInGate == true)
		{
			TransactWithCustomer(playerTwo);
		}
		if(OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P03) && isPlayerThreeInGate == true)
		{
			TransactWithCustomer(playerThree);
		}
		// && binds tighter than ||, so the KeyboardControlsOnOff check guards only the right-click
		// branch; player four's O release works either way.
		if((OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P04) && isPlayerFourInGate == true) ||
			(Input.GetKeyUp(KeyCode.Mouse1) && isPlayerFourInGate == true) && PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1)
			{
			TransactWithCustomer(playerFour);
		}
	}
}
