/******************************************************************************
	EconomyScript_C
======================================================================
EconomyScript for Space Miner - Unity version

EconomyScript_C keeps track of product pricing, powerup pricing, and
can drop cash.
******************************************************************************/
using UnityEngine;

/// <summary>
/// Holds prices as statics that the static ReturnPrice reads and that Start resets from the
/// Inspector values; it also splits cash drops into coins.
/// </summary>
public class EconomyScript_C : MonoBehaviour {
	public bool dynamicResourcePricing = true;
	bool pricesHaveBeenSet=false;
	public float startingBlutoniumPrice = 100;

	public float startingReddiumPrice = 100;

	public float startingYellerPrice = 100;

	public float startingVerdinePrice = 100;

	public float startingShieldPrice = 20;

	public float startingMagnetPrice = 40;

	public float startingRespawnPrice = 10;

	/// <summary>
	/// Start copies these Inspector values over the statics, so the static initialisers below only
	/// hold until then.
	/// </summary>
	public float startingShopOwnersCut = 3;

	// these are set so that minerals sell WELL at the start.  They eventually dynamically set themselves.
	public static float blutoniumPrice = 100;
	public static float reddiumPrice = 100;
	public static float yellerPrice = 100;
	public static float verdinePrice = 100;
	public static float minerPrice = 15;
	public static float mercPrice = 20;

	// powerup prices
	public static float shieldPrice = 2;
	public static float magnetPrice = 40;
	public static float respawnPrice = 10;
	/// <summary>
	/// startingWarpPrice is static and not an Inspector value, so warpPrice is reset to it.
	/// </summary>
	public static float startingWarpPrice = 10;
	public static float warpPrice = 10;
	public static float shopOwnersCut = 4;

	// Counters to keep track of the amount of ores that were used durign the last shop cycle.
	public static int blueShardCount;
	public static int redShardCount;
	public static int yellowShardCount;
	public static int greenShardCount;

	// Asssign in the inspector which cash design to drop when mining...
	public GameObject blutoniumPrefab;
	public GameObject reddiumPrefab;
	public GameObject yellerPrefab;
	public GameObject verdinePrefab;
	public GameObject shieldPrefab;
	public GameObject magnetPrefab;
	
	public GameObject cashPrefab_one;
	public GameObject cashPrefab_five;
	public GameObject cashPrefab_twenty;

	// Initialize...
	void Start () {
		// All prices are stored as global statics, which is fine considering there is only
		// one of this object per scene.
		blutoniumPrice = startingBlutoniumPrice;
		reddiumPrice = startingReddiumPrice;
		verdinePrice = startingVerdinePrice;
		yellerPrice = startingYellerPrice;
		respawnPrice = startingRespawnPrice;
		warpPrice = startingWarpPrice;
		shieldPrice = startingShieldPrice;
		magnetPrice = startingMagnetPrice;
		shopOwnersCut = startingShopOwnersCut;
	}

	// Return a product's price depending on its type and cyclical price score
	public static float ReturnPrice(GameObject product){
		if (product.GetComponent<NameScript_C>().myName=="Blutonium"){
			return blutoniumPrice;
		}
		else if (product.GetComponent<NameScript_C>().myName=="Reddium"){
			return reddiumPrice;
		}
		else if (product.GetComponent<NameScript_C>().myName=="Yeller"){
			return yellerPrice;
		}
		else if (product.GetComponent<NameScript_C>().myName=="Verdine") {
			return verdinePrice;
		}
		else if (product.GetComponent<NameScript_C>().myName=="Miner Bot") {
			return minerPrice;
		}
		else if (product.GetComponent<NameScript_C>().myName=="Merc") {
			return mercPrice;
		}
		else if (product.GetComponent<NameScript_C>().myName=="Shield (30s)") {
			return shieldPrice;
		}
		else if (product.GetComponent<NameScript_C>().myName=="Coin Magnet") {
			return magnetPrice;
		}
		else{
			print ("Error in ReturnPrice()");
			return 666;
		}
	}
	
	// When miners mine, they drop cash, which can eventually convert into minerals to sell and help the economy.
	public void DropCash(int amount, Vector3 spot){
		int totalCash = 0;
		int cashLeftToDrop = amount;
		
		print ("cashLeftToDrop: " + cashLeftToDrop);

		// Splits the amount greedily into 20s, 5s and 1s; 27 gives one 20, one 5 and two 1s.
		// Exactly 20 or 5 take the next smaller coin, so 20 becomes three 5s and five 1s.
		while (totalCash<amount){
			if (cashLeftToDrop>20){
				Instantiate(cashPrefab_twenty, spot, Quaternion.identity);
				totalCash+=20;
				cashLeftToDrop-=20;
			}
			else if (cashLeftToDrop>5){
				Instantiate(cashPrefab_five, spot, Quaternion.identity);
				totalCash+=5;
				cashLeftToDrop-=5;
			}
			else if (cashLeftToDrop>=1){
				Instantiate(cashPrefab_one, spot, Quaternion.identity);
				totalCash++;
				cashLeftToDrop--;
			}
			else{
				print ("Something went wrong in DropCash()...");
				totalCash=5000;
			}
		}
	}
	
	void SetDynamicPrices(){
		if (blueShardCount>0){
			// Integer division on the count: rarer ore sells higher; 3 shards gives 166 and 0
			// keeps the current price.
			blutoniumPrice=500/blueShardCount;
		}
		if (redShardCount>0){
			reddiumPrice=500/redShardCount;
		}
		if (yellowShardCount>0){
			yellerPrice=500/yellowShardCount;
		}
		if (greenShardCount>0){
			verdinePrice=500/greenShardCount;
		}
		pricesHaveBeenSet = true;	
	}

	// Adjust prices according to mining cycles here!
	void Update () {
		// Runs once, one second into the level, because pricesHaveBeenSet is never cleared.
		if (Time.timeSinceLevelLoad > 1 && dynamicResourcePricing && !pricesHaveBeenSet) { 
			SetDynamicPrices();
		}
	}
}
