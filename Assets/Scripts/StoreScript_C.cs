using UnityEngine;

/// <summary>
/// Station that either sells itself to a player, buys a product from players or sells one to them.
/// Each player's presence is tracked by trigger stay and exit, and transactions fire on button
/// release in Update.
/// </summary>
public class StoreScript_C : MonoBehaviour {

	private bool isPlayerOneInStore;
	private bool isPlayerTwoInStore; 
	private bool isPlayerThreeInStore;
	private bool isPlayerFourInStore;
	private GameObject playerOne;
	private GameObject playerTwo;
	private GameObject playerThree;
	private GameObject playerFour;
	private GameObject guest;
	private float nextTransactionTime;
	public float storeCooldown;
	private float transactionDelay = 0.1f;
	private float activationTime = -1f;
	private float cooldownTime;
	private float priceToDisplay;
	public bool amIAutomaticallyAssignedToAPlayer = true;
	public bool isOpenForBusiness = false;
	public int myActivationPrice = 100;
	public GameObject myProduct;
	public GameObject myOwner;
	public int myOwnersPlayerNumber; // Storing the owners name wasn't enough, needed their playerNumber too
	public bool isBuyingFromPlayer = true;
	public bool isRotating = false;
	public float discount = 1.00F; // They don't buy/sell for the full price, set this variable to the discount amount
	
	void Start () {
		if(amIAutomaticallyAssignedToAPlayer) {
			// Owners are only auto-assigned within the first 2 seconds after level load. Stations
			// created later keep whatever owner they are given.
			if(Time.timeSinceLevelLoad < 2) { // If the game just loaded. When did this start() run? Not sure so we brute force a check to see if more than 2 seconds elapsed after initial game load before we try and assign this station to a player.
				SetPlayerOwnersOnStart();
			}
			else {
				Debug.Log("Called Start() on a station and amIAutomaticallyAssignedToAPlayer is TRUE,\nbut it's" + Time.timeSinceLevelLoad + " seconds after start so we won't automatically\nassign this station to a player.");
			}
		}

	}
	
	void OnTriggerStay (Collider collider) {
		
		// When a certain player is in the store, show things in his wallet
		if(collider.gameObject.tag == "Player") {
			// WARNING! THIS IS GOING TO BREAK IF PLAYERS AREN'T IN PERFECT ORDER!
			if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber == 1) {
				isPlayerOneInStore = true; 
				playerOne = collider.transform.root.gameObject;
			}
			else if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber == 2) {
				isPlayerTwoInStore = true; 
				playerTwo = collider.transform.root.gameObject;
			}
			else if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber == 3) {
				isPlayerThreeInStore = true; 
				playerThree = collider.transform.root.gameObject;
			}
			else {
				isPlayerFourInStore = true; 
				playerFour = collider.transform.root.gameObject;
			}
			
			if(isOpenForBusiness) {
				if(isBuyingFromPlayer) {
					if(collider.gameObject.GetComponent<InventoryScript_C>().DoYouHaveThisItem(myProduct)) {
						DisplaySellText(collider.transform.root.gameObject);
					}
				}
				else {
					DisplayBuyText(collider.transform.root.gameObject);
				}
			}
			else {
				DisplayStationForSaleText(collider.transform.root.gameObject);
			}
			
			// Check if can't use right now
			if(Time.timeSinceLevelLoad < activationTime) {
				collider.transform.root.gameObject.GetComponent<PlayerWalletScript_C>().SetContextText("Cooldown: " + cooldownTime + "s", false);
			}
		}

	}
	
	void OnTriggerExit (Collider collider) {
		if(collider.transform.root.gameObject.tag == "Player") { 
			collider.transform.root.gameObject.GetComponent<PlayerWalletScript_C>().ClearContextText();
			// WARNING! THIS IS GOING TO BREAK IF PLAYERS AREN'T IN PERFECT ORDER!
			if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber == 1) {
				isPlayerOneInStore = false; 
			}
			else if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber == 2) {
				isPlayerTwoInStore = false; 
			}
			else if(collider.transform.root.gameObject.GetComponent<MovementScript_C>().playerNumber == 3) {
				isPlayerThreeInStore = false; 
			}
			else {
				isPlayerFourInStore = false; 
			}
		}

	}
	
	private void DisplaySellText(GameObject customer) { // To be displayed when a player enters near a store - displays the amount player gets for selling his item
		if(myOwner == null) { // we don't have an owner, so all money goes to player
			priceToDisplay = EconomyScript_C.ReturnPrice(myProduct);
		}
		else if(myOwner != null && myOwner != customer) { // take owners cut
			priceToDisplay = EconomyScript_C.ReturnPrice(myProduct) - CalculateOwnersCut();
			string ownersName = myOwner.GetComponent<NameScript_C>().myName;
			customer.GetComponent<PlayerWalletScript_C>().SetContextSmallText(ownersName + " will receive $" + CalculateOwnersCut());
		}
		else if(myOwner == customer) { // our player owns the shop, no cut for him.
			priceToDisplay = EconomyScript_C.ReturnPrice(myProduct);
		}
		customer.GetComponent<PlayerWalletScript_C>().SetContextText("Sell " + myProduct.GetComponent<NameScript_C>().myName + ": $" + priceToDisplay, true);		
	}
	
	private void DisplayBuyText(GameObject customer) {
		customer.GetComponent<PlayerWalletScript_C>().SetContextText("Buy " + myProduct.GetComponent<NameScript_C>().myName + ": $" + Mathf.Round(EconomyScript_C.ReturnPrice(myProduct) * discount), false);
	}
	
	private void DisplayStationForSaleText(GameObject customer) {
		customer.GetComponent<PlayerWalletScript_C>().SetContextText(myProduct.GetComponent<NameScript_C>().myName + " Station for sale: $" + myActivationPrice, true);
	}
	
	/// <summary>
	/// shopOwnersCut is a divisor, not a percentage. With a price of 50 and a divisor of 4 the
	/// owner gets RoundToInt(12.5) = 12.
	/// </summary>
	private float CalculateOwnersCut() {
		print("Dividing by " + EconomyScript_C.shopOwnersCut + " = " + Mathf.RoundToInt(EconomyScript_C.ReturnPrice(myProduct) / EconomyScript_C.shopOwnersCut));
		return Mathf.RoundToInt(EconomyScript_C.ReturnPrice(myProduct) / EconomyScript_C.shopOwnersCut);
	}
	
	/// <summary>
	/// A closed station is bought first for myActivationPrice and opens at once. Trading afterwards
	/// waits until activationTime passes, which starts at -1 so the first trade is never blocked.
	/// </summary>
	private void TransactWithCustomer(GameObject player) {
		if(isOpenForBusiness) {
			if(Time.timeSinceLevelLoad > activationTime) { 
				if(isBuyingFromPlayer) {
					BuyFromCustomer(player);
				}
				else {
					SellToCustomer(player);
				}
			}
		}
		else if(player.GetComponent<PlayerWalletScript_C>().myCash >= myActivationPrice) {
			// Cash is taken before ownership changes, and nothing happens unless the wallet covers
			// the full activation price.
			TakeFundsFromPlayerWallet(player, myActivationPrice);
			ChangeStationOwner(player);
			isOpenForBusiness = true;
		}
		
	}
	
	private void BuyFromCustomer(GameObject player) {
		// The sale only goes through when an item was actually removed, so no cash is paid out for
		// a missing item.
		if(player.GetComponent<InventoryScript_C>().RemoveItemFromSmallestStack(myProduct)) { // Note: this command removes AND checks for presence!
			float cashToPlayerWallet = EconomyScript_C.ReturnPrice(myProduct);
			// The owner pays no cut when selling to their own station, and an unowned station pays
			// the whole price.
			if(player != myOwner) { // if the seller isn't the station owner, he's forced to pay the station owner a cut of his cash
				if(myOwner != null) { 
					// The seller loses exactly the amount OwnerKickback pays the owner, since both
					// come from CalculateOwnersCut.
					cashToPlayerWallet -= CalculateOwnersCut();
					OwnerKickback();
				}
			}
			AddFundsToPlayerWallet(player, cashToPlayerWallet);
			ResetCooldown();
		}
	}
	
	private void DropProduct(GameObject player) {
		GameObject newProduct = (GameObject) Instantiate(myProduct, transform.position, transform.rotation);
		if(newProduct.tag == "NPC") { // Make all NPCs spawned by a store follow the player
			newProduct.GetComponent<FollowerScript_C>().SetBoss(player);
		}
	}
	
	private void TakeFundsFromPlayerWallet(GameObject player, float amount) {
		player.GetComponent<PlayerWalletScript_C>().AddCash(amount * -1);
		player.GetComponent<PlayerWalletScript_C>().PopContextText();
	}
	
	private void AddFundsToPlayerWallet(GameObject player, float amount) {
		player.GetComponent<PlayerWalletScript_C>().AddCash(amount);
		player.GetComponent<PlayerWalletScript_C>().PopContextText();
	}	
	
	private void SellToCustomer(GameObject player) {
		// The affordability check and the charge use the same rounded discounted price. With a
		// price of 25 and a discount of 0.9 both come to 22.
		if(player.GetComponent<PlayerWalletScript_C>().myCash >= Mathf.Round(EconomyScript_C.ReturnPrice(myProduct) * discount)) {
			TakeFundsFromPlayerWallet(player, Mathf.Round(EconomyScript_C.ReturnPrice(myProduct) * discount));
			DropProduct(player);
			ResetCooldown();
		}
		else {
			print("Customer doesn't have enough cash!");
		}
		
	}
	
	private void OwnerKickback() {
		if(myOwner != null) {
			AddFundsToPlayerWallet(myOwner, CalculateOwnersCut());
		}
	}
	
	/// <summary>
	/// The cooldown is counted from level-load time, the same clock the other checks compare
	/// against.
	/// </summary>
	private void ResetCooldown() {
		activationTime = storeCooldown + Time.timeSinceLevelLoad;
	}
	
	public void ChangeStationOwner(GameObject player) { // Made public so it can be built from the staion builder
		myOwner = player;
		myOwnersPlayerNumber = player.GetComponent<MovementScript_C>().playerNumber;
	}
	
	/// <summary>
	/// Opens the station and matches the product name to a fixed player object. If that player is
	/// absent, the station stays open with no owner.
	/// </summary>
	public void SetPlayerOwnersOnStart() { // And cheat your way into your player owning the correct kind of station
		isOpenForBusiness = true;
		GameObject player;
		if(myProduct.GetComponent<NameScript_C>().myName == "Blutonium") {
			player = GameObject.Find("PlayerThree(Clone)");
			if(player != null) {
				ChangeStationOwner(player);
			}
		}
		else if(myProduct.GetComponent<NameScript_C>().myName == "Verdine") {
			player = GameObject.Find("PlayerTwo(Clone)");
			if(player != null) {
				ChangeStationOwner(player);
			}
		}
		else if(myProduct.GetComponent<NameScript_C>().myName == "Yeller") {
			player = GameObject.Find("PlayerFour(Clone)");
			if(player != null) {
				ChangeStationOwner(player);
			}
		}
		else if(myProduct.GetComponent<NameScript_C>().myName == "Reddium") {
			player = GameObject.Find("PlayerOne(Clone)");
			if(player != null) {
				ChangeStationOwner(player);
			}
		}
		else {
			Debug.Log("Not sure what I'm selling, so not assigning myself an owner on spawn.");
		} 
		
	}
	
	void Update () {
		// This gives the seconds left until activationTime, rounded. Once the cooldown is over it
		// turns zero or negative and is only shown while it is still positive.
		cooldownTime = Mathf.Round(Time.timeSinceLevelLoad - activationTime) * -1;
		if(OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P01) && Time.timeSinceLevelLoad > nextTransactionTime && isPlayerOneInStore) {
			TransactWithCustomer(playerOne);
			// One nextTransactionTime is shared by all players, so a trade blocks everyone for
			// transactionDelay seconds.
			nextTransactionTime = transactionDelay + Time.timeSinceLevelLoad;
		}
		// The mouse only drives player four, and only when the KeyboardControlsOnOff pref is 1.
		// This check runs before the pad check, so one press can use up the shared
		// transactionDelay window.
		if(Input.GetKeyUp(KeyCode.Mouse1) && Time.timeSinceLevelLoad > nextTransactionTime && isPlayerFourInStore && PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1) {
			TransactWithCustomer(playerFour);
			nextTransactionTime = transactionDelay + Time.timeSinceLevelLoad;
		}
		if(OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P02) && Time.timeSinceLevelLoad > nextTransactionTime && isPlayerTwoInStore) {
			TransactWithCustomer(playerTwo);
			nextTransactionTime = transactionDelay + Time.timeSinceLevelLoad;
		}
		if(OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P03) && Time.timeSinceLevelLoad > nextTransactionTime && isPlayerThreeInStore) {
			TransactWithCustomer(playerThree);
			nextTransactionTime = transactionDelay + Time.timeSinceLevelLoad;
		}
		if(OuyaInput.GetButtonUp(OuyaButton.O, OuyaPlayer.P04) && Time.timeSinceLevelLoad > nextTransactionTime && isPlayerFourInStore) {
			TransactWithCustomer(playerFour);
			nextTransactionTime = transactionDelay + Time.timeSinceLevelLoad;
		}
	} 
}
