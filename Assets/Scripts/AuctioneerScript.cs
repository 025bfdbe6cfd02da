using UnityEngine;

//Summoned by the results script when we need to sell stuff.
public class AuctioneerScript : MonoBehaviour {

	public enum AuctionState{
		Setup,
		Selling
	}
	private AuctionState currentState;
	//Objects for sale.
	public GameObject[] allItemsForSale;
	private GameObject[] itemsCurrentlyForSale;
	
	//List management.
	private int currentItem = 0;
	public int numberOfItemsForSale = 3;
	/// <summary>
	/// Stays negative infinity until SetRichestPlayer runs, so any real cash amount beats it.
	/// </summary>
	private float richestPlayersCashAmount = Mathf.NegativeInfinity;

	//Price Management
	private float currentItemsCurrentPrice = 0;
	private float currentItemsMinimumPrice = 0;
	public float priceIncreaseAfterBid = 1.3f; //30% increased
	public float priceDecreaseAfterNoBid = 0.9f; //10% decreased
	public int priceDecreaseCount = 2; //No. of item pricetags lowered if no bid.
	
	//GUI Elements
	public GUIText titleText;
	public GUITexture itemIcon;
	public Texture aButtonIcon;
	public GUIText itemDescription;
	public GUIText currentBidText;
	public GUIText instructionText;
	public GUITexture instructionButton;
	
	void Start(){
		print("Press F11 to create a fake 4P game");
		// The array must exist before ChooseItemsToSell fills it; its size is fixed here, so later
		// changes to numberOfItemsForSale are ignored.
		itemsCurrentlyForSale = new GameObject[numberOfItemsForSale];
		DisableAllGUI();
		SetRichestPlayer();
		ChooseItemsToSell();
		PutCurrentItemUpForSale ();
	}

	void DisableAllGUI(){
		titleText.text = string.Empty;
		itemDescription.text = string.Empty;
		currentBidText.text = string.Empty;
		instructionText.text = string.Empty;
	}
	
	void ChooseItemsToSell(){
		// Picks with replacement, so the same item can come up more than once; an empty
		// allItemsForSale throws.
		for(int i = 0; i < numberOfItemsForSale; i++){
			GameObject selectedItem;
			int selection = Random.Range(0, allItemsForSale.Length);
			selectedItem = allItemsForSale[selection];
			itemsCurrentlyForSale[i] = selectedItem;
			
		}
	}

	//I was going to move this to the ScoreManager class, but it is an Auction oriented bit of code,
	//and probably belongs here for the sake of organization.
	void SetRichestPlayer(){
		// Ties keep the earlier player's amount; only the value is kept, not which player holds
		// it.
		float richestCashAmount = HighScoreManager.playerOneCash;
		if(HighScoreManager.playerTwoCash > HighScoreManager.playerOneCash){
			richestCashAmount = HighScoreManager.playerTwoCash;
		}
		if(HighScoreManager.playerThreeCash > richestCashAmount){
			richestCashAmount = HighScoreManager.playerThreeCash;
		}
		if(HighScoreManager.playerFourCash > richestCashAmount){
			richestCashAmount = HighScoreManager.playerFourCash;
		}
		richestPlayersCashAmount = richestCashAmount;
	}

	void PutCurrentItemUpForSale(){
		// currentItem must index a filled slot and that item must carry a PricetagScript.
		PricetagScript ps  = itemsCurrentlyForSale [currentItem].GetComponent<PricetagScript> ();
		currentItemsCurrentPrice = ps.defaultPrice;
		// The floor is a tenth of the opening price, e.g. 100 opens and bottoms out at 10.
		currentItemsMinimumPrice = ps.defaultPrice / 10;
		SetIconAndText ();
	}

	void SetIconAndText(){
		titleText.enabled = true;
		titleText.text = "Now up for auction:";
		instructionText.enabled = true;
		instructionText.text = "Bid";
		instructionButton.enabled = true;
		instructionButton.texture = aButtonIcon;
		PricetagScript ps = itemsCurrentlyForSale [currentItem].GetComponent<PricetagScript> (); //Grab the script
		itemIcon.enabled = true;
		itemIcon.texture = ps.myIcon;
		itemDescription.enabled = true;
		itemDescription.text = ps.description;
		currentBidText.enabled = true;
		currentBidText.text = "Opening bid: $" + currentItemsCurrentPrice.ToString (); //Update text to show new bid.
	}
	

	void DebugCommands(){
		//Fake 4P game
		if(Input.GetKeyUp(KeyCode.F11)){
			// Overwrites the shared scores with fixed values and recomputes the richest amount,
			// for testing without playing.
			HighScoreManager.playerOneCash = 123;
			HighScoreManager.playerTwoCash = 143;
			HighScoreManager.playerThreeCash = 173;
			HighScoreManager.playerFourCash = 183;
			SetRichestPlayer();
		}
	}
	
	void Update () {
		DebugCommands();
	}
}
