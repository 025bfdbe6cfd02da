/******************************************************************************
	BrokenStoreScript_C
======================================================================
BrokenStoreScript for Space Miner - Unity version

BrokenStoreScript_C handles what to do when a player wants to restore the store, and
it deletes itself when it is restored to its normal, functioning state.
******************************************************************************/
using UnityEngine;

/// <summary>
/// Ruined station any player can pay rebuildPrice to replace with a working store they own.
/// </summary>
public class BrokenStoreScript_C : MonoBehaviour {
	public int rebuildPrice=10;
	public GameObject storePrefab;	// to assign in the inspector.
	public string storeName="Station";	// name of the broken station
	bool isPlayerOneInStore;	// is a player in the zone to repair it?
	bool isPlayerTwoInStore;
	bool isPlayerThreeInStore;
	bool isPlayerFourInStore;
	
	GameObject playerOne;
	GameObject playerTwo;
	GameObject playerThree;
	GameObject playerFour;
	
	void Start () {
		if (storePrefab == null){
			print ("ERROR!\nStorePrefab not set in broken store gameObject!");
		}
	}

	void OnTriggerStay(Collider collider){
		if (collider.gameObject.tag == "Player")
		{
			// Uses the root object because the trigger can be entered by a child collider of the
			// ship.
			if (collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber==1){
				isPlayerOneInStore = true;
				playerOne = collider.transform.root.gameObject;
			}
			else if (collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber==2){
				isPlayerTwoInStore = true;
				playerTwo = collider.transform.root.gameObject;
			}
			else if (collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber==3){
				isPlayerThreeInStore = true;
				playerThree = collider.transform.root.gameObject;
			}
			else{	// must be four
				isPlayerFourInStore = true;
				playerFour = collider.transform.root.gameObject;
			}
			
			// Runs every physics step while the player is inside, but SetContextText only redraws
			// when the text differs.
			DisplayRepairText(collider.transform.root.gameObject);
		}
	}
	
	
	void OnTriggerExit(Collider collider){
		if (collider.transform.root.gameObject.tag == "Player"){
			collider.transform.root.gameObject.GetComponent<PlayerWalletScript_C>().ClearContextText();

			if (collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber==1){
				isPlayerOneInStore = false;
			}
			else if (collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber==2){
				isPlayerTwoInStore = false;
			}
			else if (collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber==3){
				isPlayerThreeInStore = false;
			}
			else{	// must be four
				isPlayerFourInStore = false;
			}
		}
	}
	
	void DisplayRepairText(GameObject customer){
		customer.GetComponent<PlayerWalletScript_C>().SetContextText("Buy & Fix " + storeName + ": $" + rebuildPrice, true);
	}
	
	// The player has bought the store and fixed it...
	void TransactWithCustomer(GameObject customer){
		// Needs at least the exact price; the cash is changed directly, so no money-out effect
		// plays.
		if (customer.GetComponent<PlayerWalletScript_C>().myCash>=rebuildPrice){
			customer.GetComponent<PlayerWalletScript_C>().myCash-=rebuildPrice;
			customer.GetComponent<PlayerWalletScript_C>().PopContextText();
			SpawnNewStation(customer);
			// The new station is spawned before the husk is destroyed, so the owner is set on an
			// existing store.
			SelfDestruct();
		}
		else{
			print ("Not enough money!");
		}
	}
	
	// spawn a new, working, non-broken store at this location.
	void SpawnNewStation(GameObject customer){
		GameObject station;
		station = Instantiate(storePrefab, transform.position, transform.rotation) as GameObject;
		station.GetComponentInChildren<StoreScript_C>().ChangeStationOwner(customer);
		station.GetComponentInChildren<StoreScript_C>().isOpenForBusiness = true;
	}
	
	// destroy broken scaffold...
	void SelfDestruct(){
		print ("Destroying husk.");
		// Destroys the whole root, so this script may sit on a child of the husk.
		Destroy(transform.root.gameObject);
	}

	void Update(){
			if (OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P01) && isPlayerOneInStore){
				TransactWithCustomer(playerOne);
			}
			if (OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P02) && isPlayerTwoInStore){
				TransactWithCustomer(playerTwo);
			}
			if (OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P03) && isPlayerThreeInStore){
				TransactWithCustomer(playerThree);
			}
			// Player four can also use the right mouse button, and only when the
			// KeyboardControlsOnOff pref is 1.
			if (OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P04) && isPlayerFourInStore ||
				Input.GetKeyUp(KeyCode.Mouse1) && isPlayerFourInStore && PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1){
				TransactWithCustomer(playerFour);
			}
	}
}
