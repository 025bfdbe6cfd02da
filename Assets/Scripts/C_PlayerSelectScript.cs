/*
 * Runs the player-select screen: each of up to four pads, or number keys, joins or leaves a slot,
 * and a joined player can start a countdown that loads the action scene. Update polls input every
 * frame and routes it to the per-player Set and Reset methods. Those methods move the ship, hide
 * or show the join prompt, write an isPlayerXPlaying flag to PlayerPrefs and adjust
 * currentPlayerCount. YButtonGo arms a deadline in yButtonStartTime and YButtonStop clears it.
 * LoadActionPhase hands the final count on through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class C_PlayerSelectScript : MonoBehaviour {

	public float inputDelayTime = 0.5f;

	public GUIText yButtonText;
	public GUITexture yButtonIcon;
	/// <summary>
	/// Absolute timeSinceLevelLoad at which the action scene loads; Infinity means no countdown is
	/// armed, so the comparison in Update never passes.
	/// </summary>
	private float yButtonStartTime = Mathf.Infinity;
	private float yButtonHoldTime = 1.5f;
	private bool isYButtonBeingHeld = false;

	public GameObject playerOneShip;
	public GUIText playerOneText;
	public GUITexture playerOneButtonIcon;
	public bool isPlayerOneInPosition = false;

	public GameObject playerTwoShip;
	public GUIText playerTwoText;
	public GUITexture playerTwoButtonIcon;
	public bool isPlayerTwoInPosition = false; 

	public GameObject playerThreeShip;
	public GUIText playerThreeText;
	public GUITexture playerThreeButtonIcon;
	public bool isPlayerThreeInPosition = false; 

	public GameObject playerFourShip;
	public GUIText playerFourText;
	public GUITexture playerFourButtonIcon;
	public bool isPlayerFourInPosition = false;

	public AudioSource backgroundMusic; 
	public float backgroundMusicDelay = 3.0f; 
	 
	/// <summary>
	/// World position that Reset methods send a ship back to when its player leaves.
	/// </summary>
	private Vector3 startingShipPosition = new Vector3(-0.87f, 13.67f, 0);

	public int currentPlayerCount = 0;

	public AudioSource confirmSound;
	public AudioSource cancelSound;

	IEnumerator Start() {
		//These lines help the Ouya scan for controllers while your app is active
		OuyaInput.SetContinuousScanning(true);
		OuyaInput.SetDeadzone(DeadzoneType.CircularClip, 0.5f);
		OuyaInput.UpdateControllers();

		//This disables keyboard controls
		ToggleKeyboardControls("off");

		//these never get set to something, as they only become'1' when you press 'O'. 
		PlayerPrefs.SetInt("isPlayerOnePlaying", 0);
		// PlayerPrefs persists between runs, so every slot flag is cleared here to keep an earlier
		// session's joins from carrying into this one.
		PlayerPrefs.SetInt("isPlayerTwoPlaying", 0);
		PlayerPrefs.SetInt("isPlayerThreePlaying", 0);
		PlayerPrefs.SetInt("isPlayerFourPlaying", 0);

		// Reset before the music delay, so a game started during it begins at round one.
		HighScoreManager.currentRound = 0;

		if(backgroundMusic != null){
			yield return new WaitForSeconds(backgroundMusicDelay);
		}

	}//END Start


	void YButtonGo(){
		if(isYButtonBeingHeld == false){
			isYButtonBeingHeld = true;
			// The deadline is only armed once: a second Y press while armed does not push it back.
			// For example, a press at 10.0s loads the scene once time passes 11.5s, unless a join
			// or leave calls YButtonStop first.
			yButtonStartTime = Time.timeSinceLevelLoad + yButtonHoldTime;
			yButtonText.text = "Starting...";
		}
	}
	void YButtonStop(){

			isYButtonBeingHeld = false;
			yButtonStartTime = Mathf.Infinity;
			yButtonText.text = "Start";

	}


	void SetPlayerOneShipPosition(){
		if(isPlayerOneInPosition == false){
			// Converts screen pixels to world space at depth 5. On a 1280x720 screen this is pixel
			// (320, 480), the upper-left area; player two uses width/1.3 (about 985) and depth 7
			// for the upper-right.
			playerOneShip.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth/4.0f, camera.pixelHeight/1.5f, 5));
			playerOneText.enabled = false;
			playerOneButtonIcon.enabled = false;

			isPlayerOneInPosition = true;
			PlayerPrefs.SetInt("isPlayerOnePlaying", 1);
			// Guarded by isPlayerOneInPosition, so repeated presses count a player once.
			currentPlayerCount += 1;

			PlayWarpInSound();
		}
	}
	void SetPlayerTwoShipPosition(){
		if(isPlayerTwoInPosition == false){
			playerTwoShip.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth/1.3f, camera.pixelHeight/1.5f, 7));
			playerTwoText.enabled = false;
			playerTwoButtonIcon.enabled = false;
			
			isPlayerTwoInPosition = true;
			PlayerPrefs.SetInt("isPlayerTwoPlaying", 1);
			currentPlayerCount += 1;
			
			PlayWarpInSound();
		}
	}
	void SetPlayerThreeShipPosition(){
		if(isPlayerThreeInPosition == false){
			playerThreeShip.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth/4.0f, camera.pixelHeight/4.0f, 5));
			playerThreeText.enabled = false;
			playerThreeButtonIcon.enabled = false;
			
			isPlayerThreeInPosition = true;
			PlayerPrefs.SetInt("isPlayerThreePlaying", 1);
			currentPlayerCount += 1;
			
			PlayWarpInSound();
		}
	}
	void SetPlayerFourShipPosition(){
		if(isPlayerFourInPosition == false){
			playerFourShip.transform.position = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth/1.3f, camera.pixelHeight/4.0f, 7));
			playerFourText.enabled = false;
			playerFourButtonIcon.enabled = false;
			
			isPlayerFourInPosition = true;
			PlayerPrefs.SetInt("isPlayerFourPlaying", 1);
			currentPlayerCount += 1;
			
			PlayWarpInSound();
		}
	}


	void PlayWarpInSound(){
		if(confirmSound != null){
			confirmSound.Play();
		}
	}
	void PlayWarpOutSound(){
		if(cancelSound != null){
			cancelSound.Play();
		}
	}


	void ResetPlayerOneShipPosition(){
		playerOneShip.transform.position = startingShipPosition;
		playerOneText.enabled = true;
		playerOneButtonIcon.enabled = true;

		isPlayerOneInPosition = false;
		PlayerPrefs.SetInt("isPlayerOnePlaying", 0);
		// Unlike the Set methods, this decrements without checking state, so callers must only
		// call it for a joined player.
		currentPlayerCount -= 1;
		
		PlayWarpOutSound();
	}
	void ResetPlayerTwoShipPosition(){
		playerTwoShip.transform.position = startingShipPosition;
		playerTwoText.enabled = true;
		playerTwoButtonIcon.enabled = true;

		isPlayerTwoInPosition = false;
		PlayerPrefs.SetInt("isPlayerTwoPlaying", 0);
		currentPlayerCount -= 1;
		
		PlayWarpOutSound();
	}
	void ResetPlayerThreeShipPosition(){
		playerThreeShip.transform.position = startingShipPosition;
		playerThreeText.enabled = true;
		playerThreeButtonIcon.enabled = true;

		isPlayerThreeInPosition = false;
		PlayerPrefs.SetInt("isPlayerThreePlaying", 0);
		currentPlayerCount -= 1;
		
		PlayWarpOutSound();
	}
	void ResetPlayerFourShipPosition(){
		playerFourShip.transform.position = startingShipPosition;
		playerFourText.enabled = true;
		playerFourButtonIcon.enabled = true;

		isPlayerFourInPosition = false;
		PlayerPrefs.SetInt("isPlayerFourPlaying", 0);
		currentPlayerCount -= 1;
		
		PlayWarpOutSound();
	}


	void ToggleKeyboardControls(){
		
		
		// 99 is the default returned when the key was never saved, so an unset preference is
		// treated as off and switched on.
		if(PlayerPrefs.GetInt("KeyboardControlsOnOff", 99) == 99 || 
		   PlayerPrefs.GetInt("KeyboardControlsOnOff") == 0){
			print("Enabling keyboard controls.");
			PlayerPrefs.SetInt("KeyboardControlsOnOff", 1);
		}else if(PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1){
			print("Disabling keyboard controls.");
			PlayerPrefs.SetInt("KeyboardControlsOnOff", 0);
		}	
	}
	void ToggleKeyboardControls(string command){
		// Any command other than "off" does nothing.
		if(command == "off"){
			print("Disabling keyboard controls.");
			PlayerPrefs.SetInt("KeyboardControlsOnOff", 0);
		}
	}

	void StartSinglePlayerKeyboardGame(){
		// Forcing 99 makes the following toggle always enable keyboard controls, whatever was
		// stored.
		PlayerPrefs.SetInt("KeyboardControlsOnOff", 99);
		ToggleKeyboardControls();

		ResetPlayerOneShipPosition();
		ResetPlayerTwoShipPosition();
		ResetPlayerThreeShipPosition();
		SetPlayerFourShipPosition();
		// The three unguarded Resets can drive the count negative. For example, with nobody joined
		// it goes 0 to -3, and SetPlayerFourShipPosition brings it to -2, so it is overwritten
		// with the one keyboard player.
		currentPlayerCount = 1;
		LoadActionPhase();
	}



	void InputDebugging(){
		for (int i = 0; i < currentPlayerCount; i++)
		{
			Debug.Log(Input.GetJoystickNames()[i] + " number " + i + " is playing.");
		}
	}


	void LoadActionPhase(){
		PlayerPrefs.SetInt("playerCount", currentPlayerCount);
		// Scene is loaded by build index, so the action scene must stay at index 3 in the build
		// settings.
		Application.LoadLevel(3);
	}


	void Update () {
		OuyaInput.UpdateControllers();


		//Delay player input to prevent players from joining throught button spam!
		//It so the beginning of the level won't have action phase load momentarily
		if (Time.timeSinceLevelLoad > inputDelayTime)
		{
		// By operator precedence, the mouse-click branch skips the in-position check. A click by a
		// joined player leaves the ship alone, because of the guard in SetPlayerOneShipPosition,
		// but YButtonStop still cancels any countdown.
		if((OuyaInput.GetButtonDown(OuyaButton.O,OuyaPlayer.P01) || Input.GetKeyUp("1")) 
		   && isPlayerOneInPosition == false || (PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1 
		      && Input.GetKeyDown(KeyCode.Mouse0)))
		  {		
			print("player one has pressed O");
			SetPlayerOneShipPosition();
			YButtonStop();
		  }
		  
		  // Any join cancels a running countdown, so the new player is not dropped by a start
		  // already under way.
		  if(OuyaInput.GetButtonDown(OuyaButton.O,OuyaPlayer.P02) || Input.GetKeyUp("2")){
				if(isPlayerTwoInPosition == false){
				print("player two has pressed O");
				SetPlayerTwoShipPosition();
				YButtonStop();
				}
		  }
		  
		  
		  if(OuyaInput.GetButtonDown(OuyaButton.O,OuyaPlayer.P03) || Input.GetKeyUp("3")){
				if(isPlayerThreeInPosition == false){
				print("player three has pressed O");
				SetPlayerThreeShipPosition();
				YButtonStop();
				}
		  }
		  
		  if(OuyaInput.GetButtonDown(OuyaButton.O,OuyaPlayer.P04) || Input.GetKeyUp("4")){
				if(isPlayerFourInPosition == false){
				print("player four has pressed O");
				SetPlayerFourShipPosition();
				YButtonStop();
				}
		  }
		  
		  
		  
		  
		  if(isPlayerOneInPosition == true){
				if(OuyaInput.GetButtonDown(OuyaButton.A,OuyaPlayer.P01) || Input.GetKeyUp("5") 
			   	|| PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1 && Input.GetKeyDown(KeyCode.Mouse1))
				{
					ResetPlayerOneShipPosition();
					YButtonStop();
				}
				else if(OuyaInput.GetButtonDown(OuyaButton.Y,OuyaPlayer.P01)
				        || PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1 && Input.GetKeyDown(KeyCode.Space))
				{
					YButtonGo();
				}
		 }

		  if(isPlayerTwoInPosition == true){
				// Player two has no keyboard key for starting the countdown, only the pad's Y
				// button.
				if(OuyaInput.GetButtonDown(OuyaButton.A,OuyaPlayer.P02) ||  Input.GetKeyUp("6")){
					ResetPlayerTwoShipPosition();
					YButtonStop();
				}else if(OuyaInput.GetButtonDown(OuyaButton.Y,OuyaPlayer.P02)){
					YButtonGo();
				}
		  }


		  if(isPlayerThreeInPosition == true){
				if(OuyaInput.GetButtonDown(OuyaButton.A,OuyaPlayer.P03) || Input.GetKeyUp("7")){
					ResetPlayerThreeShipPosition();
					YButtonStop();
				}else if(OuyaInput.GetButtonDown(OuyaButton.Y,OuyaPlayer.P03) || Input.GetKeyUp("9")){
					YButtonGo();
				}
		 }

		  if(isPlayerFourInPosition == true){
				if(OuyaInput.GetButtonDown(OuyaButton.A,OuyaPlayer.P04) || Input.GetKeyUp("8")){
					ResetPlayerFourShipPosition();
					YButtonStop();
				}else if(OuyaInput.GetButtonDown(OuyaButton.Y,OuyaPlayer.P04) || Input.GetKeyUp("0")){
					YButtonGo();
				 }
		  	}
		} //END input delay


		if(currentPlayerCount > 0){
			// Loading needs at least one joined player; if everyone leaves, YButtonStop has
			// already reset the deadline to Infinity.
			if(Time.timeSinceLevelLoad > yButtonStartTime){
				LoadActionPhase();
			}
			
			yButtonText.enabled = true;
			yButtonIcon.enabled = true;
			
		}else{
			yButtonText.enabled = false;
			yButtonIcon.enabled = false;
		}


		
		// Pause flips keyboard controls, which gate the mouse and Space inputs for player one.
		if(Input.GetKeyUp(KeyCode.Pause)){	
			ToggleKeyboardControls();
		}

		//if you press enter at the main menu, do the one player keyboard thing
		if(Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter)){
			StartSinglePlayerKeyboardGame();
		}

		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.Quit();
		}


		 
	}//END Update
}//END C_PlayerSelectScript
