using UnityEngine;

/// <summary>
/// Holds the auction data for one item; the auctioneer reads defaultPrice, myIcon and description
/// from it.
/// </summary>
public class PricetagScript : MonoBehaviour {

	public string name;
	public string description;
	public Texture myIcon;
	public float defaultPrice = 100;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
