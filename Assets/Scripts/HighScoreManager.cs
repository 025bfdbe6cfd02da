using UnityEngine;

/// <summary>
/// Carries each player's cash across level loads in static fields, keeps count of rounds, and
/// refills the new round's wallets.
/// </summary>
public class HighScoreManager : MonoBehaviour {

	public static int currentRound = 0;
	public static int maxRounds = 3;

	private GameObject playerOne;
	private GameObject playerTwo;
	private GameObject playerThree;
	private GameObject playerFour;
	
	/// <summary>
	/// A value of -1 means no score saved yet; it is only copied into wallets from round 2 on.
	/// </summary>
	public static float playerOneCash = -1;
	public static float playerTwoCash = -1;
	public static float playerThreeCash = -1;
	public static float playerFourCash = -1;
	
	private static PlayerWalletScript_C playerOneWallet;
	private static PlayerWalletScript_C playerTwoWallet;
	private static PlayerWalletScript_C playerThreeWallet;
	private static PlayerWalletScript_C playerFourWallet;
	
	
	//you need to preserve the textures for the players, the script gets wiped when you
	//load a level.
	
	public Texture _playerOnePortrait;
	public Texture _playerTwoPortrait;
	public Texture _playerThreePortrait;
	public Texture _playerFourPortrait;
	
	/// <summary>
	/// Static copies outlive the scene reload that wipes the inspector fields above.
	/// </summary>
	public static Texture playerOnePortrait;
	public static Texture playerTwoPortrait;
	public static Texture playerThreePortrait;
	public static Texture playerFourPortrait;
	
	//Ensure that the textures for all 4 players are held onto...
	void Start ()
	{
		playerOnePortrait = _playerOnePortrait;
		playerTwoPortrait = _playerTwoPortrait;
		playerThreePortrait = _playerThreePortrait;
		playerFourPortrait = _playerFourPortrait;
	}
	
	void OnLevelWasLoaded ()
	{
		SearchForPlayers();
	}
	
	//This method finds all active players, and records their wallet...
	private void SearchForPlayers ()
	{
		// Players are found by their spawned clone names, so renaming the player prefabs breaks
		// the carry-over.
		if (GameObject.Find("PlayerOne(Clone)") != null)
		{
			playerOneWallet = GameObject.Find("PlayerOne(Clone)").GetComponent<PlayerWalletScript_C>();
		}
		
		if (GameObject.Find("PlayerTwo(Clone)") != null)
		{
			playerTwoWallet = GameObject.Find("PlayerTwo(Clone)").GetComponent<PlayerWalletScript_C>();
		}
	
		if (GameObject.Find("PlayerThree(Clone)") != null)
		{
			playerThreeWallet = GameObject.Find("PlayerThree(Clone)").GetComponent<PlayerWalletScript_C>();
		}
	
		if (GameObject.Find("PlayerFour(Clone)") != null)
		{
			playerFourWallet = GameObject.Find("PlayerFour(Clone)").GetComponent<PlayerWalletScript_C>();
		}	
		
		//if any player is active, the current round is incremented and we can transfer
		//cash amounts to the wallets of the players...
		if (playerOneWallet != null || playerTwoWallet != null || playerThreeWallet != null || playerFourWallet != null)
		{
			IncrementRound();
			
			// The first round keeps the wallets' own starting cash; later rounds overwrite them
			// with the saved amounts.
			if (currentRound != 1)
			{
				TransferCashAmountsFromLastRound();
			}
		}
	}
	
	//This method is responsible for keping track of what round we're on.
	private static void IncrementRound ()
	{
		//if we're not at max rounds, increment normally...
		if (currentRound < maxRounds)
		{
			currentRound ++;
		}
		//Set current round to unique value if this is the last round possible, or
		//wasn't supposed to happen!
		else if (currentRound >= maxRounds)
		{
			// It still increments past maxRounds, so a count above maxRounds marks an extra round.
			currentRound ++;
			Debug.Log("Error!\nAlready at max rounds!  This game should not have happened!!!");
		}
		
		print ("Round " + currentRound + " of " + maxRounds + ".");
	}
	
	private void ResetScores ()
	{
		currentRound = 0;
	}
	
	private static void TransferCashAmountsFromLastRound ()
	{	
		print ("Transferring cash!");
		
		//transfer player one's cash....
		if (playerOneWallet != null)
		{
			print ("Transferring cash to player one!");
			playerOneWallet.myCash = HighScoreManager.playerOneCash;
		}
		
		//transfer player two's cash...
		if (playerTwoWallet != null)
		{
			print ("Transferring cash to player two!");
			playerTwoWallet.myCash = HighScoreManager.playerTwoCash;
		}
		
		//transfer player three's cash....
		if (playerThreeWallet != null)
		{
			print ("Transferring cash to player three!");
			playerThreeWallet.myCash = HighScoreManager.playerThreeCash;
		}
		
		//transfer player four's cash...
		if (playerFourWallet != null)
		{
			print ("Transferring cash to player four!");
			playerFourWallet.myCash = HighScoreManager.playerFourCash;
		}
	}
	
	/// <summary>
	/// Must be called before the next level loads, while the wallet references still point at this
	/// round's players.
	/// </summary>
	public static void SavePlayerScores ()
	{
		//save the amount of cash the last round's players have, and pass it to the next round...
		
		//save first player's cash amount
		if (playerOneWallet != null)
		{
			playerOneCash = playerOneWallet.myCash;
		}
		
		//save second player's cash amount
		if (playerTwoWallet != null)
		{
			playerTwoCash = playerTwoWallet.myCash;
		}
		
		//save third player's cash amount
		if (playerThreeWallet != null)
		{
			playerThreeCash = playerThreeWallet.myCash;
		}
		
		//save fourth player's cash amount
		if (playerFourWallet != null)
		{
			playerFourCash = playerFourWallet.myCash;
		}
		
		print("Saved! " + playerOneCash);
	}
	
	void Update()
	{
	}
}
