using UnityEngine;
using System.Collections;

/// <summary>
/// Cargo hold for a ship: parallel arrays of item names and stack counts, a running item total that
/// feeds rigidbody mass, and for Player-tagged objects a four-line GUIText readout.
/// </summary>
public class InventoryScript_C : MonoBehaviour {

	/// <summary>
	/// Slot i pairs with myInventoryCount[i]; an empty slot holds null or string.Empty, and both
	/// are treated as empty.
	/// </summary>
	public string[] myInventorySlots;
	public int[] myInventoryCount;

	public GUIText myInventoryGUI;
	private float myInventoryGUITextSize;

	private string[] myInventoryStrings;

	private Rigidbody myRigidBody;

	public int totalNumberOfStuffInInventory = 0;
	private float inventoryMass;

	private MiningAIScript_C myMiningScript;

	private float fontSize;

	[HideInInspector]
	public string invString_0 = "\n";
	[HideInInspector]
	public string invString_1 = "\n";
	[HideInInspector]
	public string invString_2 = "\n";
	[HideInInspector]
	public string invString_3 = "\n";

	/// <summary>
	/// Caps the total item count across all slots, not the number of slots; stacks also stop at 10
	/// each.
	/// </summary>
	private int totalInventoryMax = 6;

	public bool isReadyToPickup = true;

	public bool doesTextPop = false;

	void Awake(){
		myMiningScript = GetComponent<MiningAIScript_C>();
		
		//This fixes a bug with pickups not being collectible on the first scene load!
		isReadyToPickup = true;
	}

	void Start(){

		myRigidBody = gameObject.rigidbody;

		if(gameObject.tag == "Player"){
			// The readout concatenates exactly four entries, so UpdateInventoryText fails with an
			// index error if myInventorySlots has more than four slots.
			myInventoryStrings = new string[]{invString_0, invString_1, invString_2, invString_3};
			ClearInventoryText();
		}

		if(myInventoryGUI != null && doesTextPop == true){
			// Remembers the resting font size so FixedUpdate can shrink a popped font back to it.
			myInventoryGUITextSize = myInventoryGUI.fontSize;
		}

	}//END start

	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Pickup" && isReadyToPickup == true){
			StartCoroutine(FindInventorySlot(collision.gameObject));
		}
	}

	/// <summary>
	/// Matching stacks are filled before empty slots are taken, so a second pickup of the same name
	/// joins its stack instead of opening a new slot.
	/// </summary>
	IEnumerator FindInventorySlot(GameObject pickup){
		if(gameObject.tag != "Player"){
			Debug.Log("Fix myMiningScript!");
		}

		//if your inventory isn't full, do stuff
		if(totalNumberOfStuffInInventory < totalInventoryMax){
			//get the name out of the pickup
			string thisPickupsName = pickup.GetComponent<NameScript_C> ().myName;

			//Scan the inventory slots first to see if this item is already in there
			for(int i = 0; i < myInventorySlots.Length; i++){
				//if the slot isn't empty, and this pickup is the same as whats in the slot...
				if(myInventorySlots[i] != null && thisPickupsName == myInventorySlots[i]
				   //... and the stack is less than 10, do stuff...
				   && myInventoryCount[i] < 10){
					IncrementInventory(i);

					totalNumberOfStuffInInventory += 1;

					//Play the 'pickup shard' sound!
					if(pickup.GetComponent<ShardScript_C>() != null){
						pickup.GetComponent<ShardScript_C>().PlayPickupSound();
					}
					Destroy (pickup);

					//This shakes the camera.
					CameraShake();
					yield break;
				}
			}

			//Find the first empty slot in the inventory
			for(int i = 0; i < myInventorySlots.Length; i++){
				//if this slot in the array is empty, put this pickup's name in there
				if(myInventorySlots[i] == string.Empty || myInventorySlots[i] == null){
					AddNewItemToInventory(i, pickup);

					totalNumberOfStuffInInventory += 1;

					//Play the 'pickup shard' sound!
					if(pickup.GetComponent<ShardScript_C>() != null){
						pickup.GetComponent<ShardScript_C>().PlayPickupSound();
					}
					Destroy (pickup);

					//This shakes the camera.
					CameraShake();
					yield break;
				}
			}

		}//END if room in the inventory
		
		//If there's no more room in the inventory, do stuff!
		PlayerWalletScript_C playerWallet = gameObject.GetComponent<PlayerWalletScript_C>();
		//If this is owned by a Player, run the 'InventoryFull" prompt
		if(playerWallet != null){
			
			//Display prompt text
			playerWallet.SetContextText("Inventory Full", true);
			// Runs as a coroutine so the prompt can stay up for three seconds without blocking the
			// frame.
			yield return new WaitForSeconds(3.0f);
			
			playerWallet.SetContextText(string.Empty, false);

			Debug.Log("Returning 'false' because why not? 3");								
			yield break;
		}
		//Else if this NOT a player and you've come this far, somethings FUCKY because it should've returned by now
		else Debug.Log("Fix myMiningScript!");
	
	}//END FindInventorySlot

	void CameraShake()
	{
		if (gameObject.GetComponent<MovementScript_C>() != null)
		{
			gameObject.GetComponent<MovementScript_C>().CameraShake(0.125f);
		}
	}//END CameraShake

	public void DropAllInventory(){
		EconomyScript_C economyScript;
		// Zeroed before the loop, so mass drops on the next FixedUpdate even though slots and
		// counts are left as they were.
		totalNumberOfStuffInInventory = 0;
		// The new GameObject is never used, because every branch below reassigns thingToDrop.
		GameObject thingToDrop = new GameObject();
		economyScript = FindObjectOfType(typeof(EconomyScript_C)) as EconomyScript_C;
		
		//generic error checking so I can check console if this isn't working
		if (economyScript == null) print("ERROR!\nNo economy script found!");

		//Outer loop goes through each inventory item
		for(int i = 0; i < myInventorySlots.Length; i++){	

			//if the inventory item is currently one of the four items
			if(myInventorySlots[i] == "Blutonium"){
				thingToDrop = economyScript.blutoniumPrefab;
				
			}else if(myInventorySlots[i] == "Reddium"){
				thingToDrop = economyScript.reddiumPrefab;
				
			}else if(myInventorySlots[i] == "Yeller"){
				thingToDrop = economyScript.yellerPrefab;
				
			}else if(myInventorySlots[i] == "Verdine"){
				thingToDrop = economyScript.verdinePrefab;
	
			}else if (myInventorySlots[i] == "1$ Coin"){
				thingToDrop = economyScript.cashPrefab_one;
			}else if(myInventorySlots[i] == string.Empty || myInventorySlots[i] == null)
			{
				thingToDrop = null;
			}
			else{
				print("ERROR!\nthingToDrop not found in EconomyScript!");
			}

			//spawn the pickup that corresponds to this inventory slot
			//and drop x (number inside myInventoryCount to correspond with myInventorySlot) of it
			for(int i2 = 0; i2 < myInventoryCount[i]; i2++){
				GameObject justDropped = (GameObject)Instantiate(thingToDrop, transform.position, transform.rotation);
			}
		
		}//END for all myInventorySlots
	
		
	}//END DropAllInventory


	/// <summary>
	/// Clears names and counts without spawning anything, unlike DropAllInventory.
	/// </summary>
	public void EmptyInventory()
	{
		totalNumberOfStuffInInventory = 0;

		for (int i = 0; i < myInventorySlots.Length; i++)
		{
			myInventorySlots [i] = null;
			myInventoryCount [i] = 0;
		}

		if (gameObject.tag == "Player")
		{
			ClearInventoryText ();
		}
	}//END EmptyInventory


	//this increments the count of an inventory item if you already find one in the scene
	void IncrementInventory(int slot){
		myInventoryCount[slot]++;
		UpdateInventoryText(slot, myInventoryCount[slot]);
	}

	//this puts a new item into your first empty slot
	void AddNewItemToInventory(int slot, GameObject thisPickup){
		myInventorySlots[slot] = thisPickup.GetComponent<NameScript_C> ().myName;
		myInventoryCount [slot] = 1;
		UpdateInventoryText(slot, 1);
	}

	//used for inventory based purchasing
	//takes the pickup name then subtracts one from smallest stack
	public bool RemoveItemFromSmallestStack(GameObject requestedPickup){
		
		// minForNow == 0 means "no match yet"; a matching slot with count 0 never wins, so false
		// is returned when only empty matching stacks exist.
		int slot = 0;
		int minForNow = 0;

		//check every inventory slot for the smallest stack of requested item
		for(int i = 0; i < myInventorySlots.Length; i++){
			
			if(myInventorySlots[i] == requestedPickup.GetComponent<NameScript_C>().myName)
			{
							
				//if the minForNow is unset or this is less than the minForNow
				if(minForNow == 0 || (myInventoryCount[i] < minForNow))
				{
					slot = i;
					minForNow = myInventoryCount[i];
				}				
			}			
		}//END for all slots in inventory

		if(minForNow > 0)
		{
			RemoveOneFromSlot(slot);						
			return true;
		}
		else return false;
	}

	//used to see if you have an item in your inventory
	//right now it only tells you *if you have* the item
	public bool DoYouHaveThisItem(GameObject requestedPickup){
		for(int i = 0; i < myInventorySlots.Length; i++){
			// This tests only whether the name is present; a slot that holds the name always has a
			// count of at least 1, because RemoveOneFromSlot blanks the name when the count
			// reaches 0.
			if(myInventorySlots[i] == requestedPickup.GetComponent<NameScript_C>().myName){
				return true;
			}
		}
		return false;
	}//END

	//used to remove an item from chosen slot
	public void RemoveOneFromSlot(int slot){
			
		if(myInventoryCount[slot] > 0){
			//subtract 1 from the item count of this slot
			myInventoryCount[slot]--;
		}//END if vars are 'in range'
		
		//if this slot is now empty
		if(myInventoryCount[slot] < 1){
			// string.Empty, not null, so FindInventorySlot's empty-slot check still accepts it.
			myInventorySlots[slot] = string.Empty;
			if(gameObject.tag == "Player"){
				myInventoryStrings[slot]  = "\n";
			}
		}//END if 'isEmpty'
		else print("InventoryScript:\nMerde.");
		
		UpdateInventoryText(slot, myInventoryCount[slot]);
		// Decrements even when the count was already 0, so the total can go negative if this is
		// called on an empty slot.
		totalNumberOfStuffInInventory -= 1;

	}


	//uses the index to display the contents of your inventory as a 'preview' while your ship is in the docks
	void UpdateInventoryText(int slot, int count){
		if (gameObject.tag == "Player" && myInventoryGUI != null)
		{
			if(count == 0){
				print("slot empty!");
				myInventoryStrings[slot] = " ";
			}else myInventoryStrings[slot] = myInventorySlots[slot] + " x"+count+"\n";
			
			myInventoryGUI.text = myInventoryStrings[0] + myInventoryStrings[1] + myInventoryStrings[2] + myInventoryStrings[3];
		
			if(doesTextPop == true){
				// Doubles the font on every change, for example from 20 to 40, and FixedUpdate
				// eases it back down.
				myInventoryGUI.fontSize *= 2;
			}

		}

	}//END UpdateInventoryText



	public void ClearInventoryText(){
		if (myInventoryStrings != null)
		{
			myInventoryStrings[0] = "\n";
			myInventoryStrings[1] = "\n";
			myInventoryStrings[2] = "\n";
			myInventoryStrings[3] = "\n";
		}
		else Debug.Log ("Error with myInventoryStrings!");

		if (myInventoryGUI != null)
		{
			myInventoryGUI.text = " " + "\n" + " " + "\n" + " " + "\n";
		}
	}//END ClearInventoryText


	void FixedUpdate(){
		// Base mass 0.5 plus per-item weight; inventoryMass is never assigned here, so it stays 0
		// unless set elsewhere.
		myRigidBody.mass = 0.5f + totalNumberOfStuffInInventory * inventoryMass;

		if(myInventoryGUI != null && doesTextPop == true){
			if(myInventoryGUI.fontSize > myInventoryGUITextSize){
				// The step is negative and floored, so a 40-to-20 gap gives floor(-0.05) = -1,
				// shrinking one point per physics tick.
				myInventoryGUI.fontSize += Mathf.FloorToInt((myInventoryGUITextSize - myInventoryGUI.fontSize) * .0025f);
			}else if(myInventoryGUI.fontSize < myInventoryGUITextSize){
				myInventoryGUI.fontSize = Mathf.RoundToInt(myInventoryGUITextSize);
			}
		}
		
		//If you call a stop function in here, the mining bots will have to wait until their next update, which may be several
		//seconds from when the mining mech runs a full inventory
		if (myMiningScript != null)
		{
			// This is called on every physics tick while the hold is exactly full, not once.
			if(totalNumberOfStuffInInventory == totalInventoryMax)
			{
				myMiningScript.FullInventory ();
			}
		}
			
	} //END FixedUpdate


}//END InventoryScript
