/*
 * Runs the screen between rounds. Start blanks the four player lines, then a coroutine reveals
 * each player's cash from the static HighScoreManager values, poorest first, half a second apart.
 * If rounds remain it then enables the auctioneer, or shows a continue prompt when that is
 * switched off; after the last round it shows the winner's portrait and then the prompt. In Update
 * a Y release by players 1 to 4, a left click, Space or Y loads player select after the final
 * round, or the action phase otherwise.
 */
using UnityEngine;
using System.Linq;
using System.Collections;

public class ResultScreenScript : MonoBehaviour {

	//Textures used for the instructions
	public bool isAuctioneerEnabled;
	public AuctioneerScript theAuctioneer;
	public Texture yButton;
	public Texture ouyaYButton;

	public GUIText playerOneText;
	public GUIText playerTwoText;
	public GUIText playerThreeText;
	public GUIText playerFourText;
	public GUIText instructionText;
	public GUITexture instructionIcon;
	public GameObject winnersDisplay;
	public GUITexture winnersPortrait;
	public int playerSelectSceneNumber = 2;
	public int actionPhaseScenenumber = 3;
	
	private void SetupOuyaControllerStuff(){
		OuyaInput.SetContinuousScanning(true);
		OuyaInput.SetDeadzone(DeadzoneType.CircularClip, 0.5f);
		OuyaInput.UpdateControllers();
	}

	void Start () {
		// Hidden until DisplayWinner shows it after the last round.
		winnersDisplay.SetActive(false);
		SetupOuyaControllerStuff();
		//Make everything blank!
		playerOneText.text = string.Empty;
		playerTwoText.text = string.Empty;
		playerThreeText.text = string.Empty;
		playerFourText.text = string.Empty;
		//Reveal Scores!
		StartCoroutine ("ShowPlayerScores");
	}
		
	IEnumerator ShowPlayerScores(){
		yield return new WaitForSeconds (1f);
		// Sorted ascending and matched back to each player, so cash {30, 10, 20, 40} reveals
		// players 2, 3, 1, 4. Negative totals are never revealed, and equal totals reveal every
		// matching player on each pass.
		float[] allCash = { HighScoreManager.playerOneCash, HighScoreManager.playerTwoCash, HighScoreManager.playerThreeCash, HighScoreManager.playerFourCash };
		foreach (float sort in allCash.OrderBy(sorted => sorted)) 
		{
			
			Debug.Log(sort);
			if (sort == HighScoreManager.playerOneCash && sort >= 0) {
				yield return new WaitForSeconds (0.5f);
				RevealPlayerOneScore();
			}
			if (sort == HighScoreManager.playerTwoCash && sort >= 0) {
				yield return new WaitForSeconds (0.5f);
				RevealPlayerTwoScore();
			}
			if (sort == HighScoreManager.playerThreeCash && sort >= 0) {
				yield return new WaitForSeconds (0.5f);
				RevealPlayerThreeScore();
			}	
			if (sort == HighScoreManager.playerFourCash && sort >= 0) {
				yield return new WaitForSeconds (0.5f);
				RevealPlayerFourScore();
			}
		}
		
		//If the game is still going on (possibly disabled auctioneer while on debug)
		yield return new WaitForSeconds (0.5f);
		if(HighScoreManager.currentRound < HighScoreManager.maxRounds){
			if(isAuctioneerEnabled){
				StartAuction();
			} else {
				PressYToContinue ();
				print("Auctioneer disabled!");
			}
		} else {
			StartCoroutine ("DisplayWinner");	
		}
	}
	
	void RevealPlayerOneScore(){
		playerOneText.text = "Player 1: $" + HighScoreManager.playerOneCash.ToString ();
	}
	
	void RevealPlayerTwoScore(){
		playerTwoText.text = "Player 2: $" + HighScoreManager.playerTwoCash.ToString ();
	}
	
	void RevealPlayerThreeScore(){
		playerThreeText.text = "Player 3: $" + HighScoreManager.playerThreeCash.ToString ();
	}

	void RevealPlayerFourScore(){
		playerFourText.text = "Player 4: $" + HighScoreManager.playerFourCash.ToString ();
	}

	void StartAuction(){
		// Enabling the component lets Unity run its Start the first time, which picks the items
		// and opens the first sale.
		theAuctioneer.enabled = true;
	}

	IEnumerator DisplayWinner () {
		// A winner needs strictly more cash than all three others; any shared top total, such as
		// 183 and 183, falls through to the tie case and the portrait is left as it was.
		if(HighScoreManager.playerOneCash > HighScoreManager.playerTwoCash && HighScoreManager.playerOneCash > HighScoreManager.playerThreeCash && HighScoreManager.playerOneCash > HighScoreManager.playerFourCash){
			print("Winner is player one!");
			winnersPortrait.texture = HighScoreManager.playerOnePortrait;
		} else if(HighScoreManager.playerTwoCash > HighScoreManager.playerOneCash && HighScoreManager.playerTwoCash > HighScoreManager.playerThreeCash && HighScoreManager.playerTwoCash > HighScoreManager.playerFourCash){
			print("Winner is player two!");
			winnersPortrait.texture = HighScoreManager.playerTwoPortrait;
		} else if(HighScoreManager.playerThreeCash > HighScoreManager.playerOneCash && HighScoreManager.playerThreeCash > HighScoreManager.playerTwoCash && HighScoreManager.playerThreeCash > HighScoreManager.playerFourCash){
			print("Winner is player three!");
			winnersPortrait.texture = HighScoreManager.playerThreePortrait;
		} else if(HighScoreManager.playerFourCash > HighScoreManager.playerOneCash && HighScoreManager.playerFourCash > HighScoreManager.playerTwoCash && HighScoreManager.playerFourCash > HighScoreManager.playerThreeCash){
			print("Winner is player four!");
			winnersPortrait.texture = HighScoreManager.playerFourPortrait;
		} else {
			print("Tied game!");
		}
		winnersDisplay.SetActive(true);
		yield return new WaitForSeconds (2f);
		PressYToContinue ();
	}

	void ChangeScene(){
		// At or past the last round this goes back to player select; otherwise on to the next
		// action phase, where the players keep their cash.
		if(HighScoreManager.currentRound >= HighScoreManager.maxRounds){
			LoadPlayerSelectScreen();
		} else {
			LoadActionPhase();
		}
	}

	void LoadPlayerSelectScreen(){
		// Scenes load by build index, so these numbers must match the build settings order.
		Application.LoadLevel (playerSelectSceneNumber);
	}

	void LoadActionPhase(){
		Application.LoadLevel (actionPhaseScenenumber);
	}
	
	void PressYToContinue(){
		instructionText.text = "Continue";
		instructionIcon.texture = yButton;
		// This overwrites the line above, so the icon shows ouyaYButton.
		instructionIcon.texture = ouyaYButton;
		instructionText.enabled = true;
		instructionIcon.enabled = true;
	}
	
	void Update () {
		// Input is checked every frame, not only once the prompt is up, so a press during the
		// reveal already changes scene.
		if(OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P01) || OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P02) || OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P03) || OuyaInput.GetButtonUp(OuyaButton.Y, OuyaPlayer.P04)
		   || Input.GetKeyUp(KeyCode.Mouse0) || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Y)){
			ChangeScene();
		}
		// ScrollLock enables the auctioneer at once, whatever the round.
		if(Input.GetKeyUp(KeyCode.ScrollLock)){
			theAuctioneer.enabled = true;
		}
	}
}
