/*
 * Runs a player-join screen with four slots, each with a ship, a prompt text and a button icon.
 * Each Set…Position method moves its ship onto one quarter of the screen through this object's
 * camera, hides that slot's prompt, sets its flag and PlayerPrefs key to 1, and raises
 * currentPlayerCount. The matching Reset…Position method reverses every one of those steps. Start
 * clears all four PlayerPrefs keys first, then starts the music after a delay. YButtonGo and
 * YButtonStop track a timed hold of the Y button as a deadline in level time.
 */
using UnityEngine;
using System.Collections;

public class PlayerSelectScript : MonoBehaviour 
{
	public float inputDelayTime = 0.5f;

	public GUIText yButtonText;
	public GUITexture yButtonIcon;
	private bool isYButtonBeingHeld = false;
	/// <summary>
	/// Mathf.Infinity marks that no hold is in progress, since level time never reaches it;
	/// YButtonGo replaces it with a finite deadline.
	/// </summary>
	private float yButtonStartTime = Mathf.Infinity;
	/// <summary>
	/// Seconds the Y button must be held; added to the press time to form yButtonStartTime.
	/// </summary>
	private float yButtonHoldTime = 1.5f;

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
	/// Number of seated slots, raised by each Set…Position call and lowered by each Reset…Position
	/// call.
	/// </summary>
	private int currentPlayerCount = 0;
	/// <summary>
	/// World point that every Reset method returns its ship to, shared by all four slots.
	/// </summary>
	private Vector3 startingShipPosition = new Vector3 (-0.87f, 13.67f, 0);

	public IEnumerator Start()
	{
		// PlayerPrefs values persist between scenes and runs, so each slot's joined flag is
		// cleared here; otherwise joins from an earlier session would stay set.
		PlayerPrefs.SetInt ("isPlayerOnePlaying", 0);
		PlayerPrefs.SetInt ("isPlayerTwoPlaying", 0);
		PlayerPrefs.SetInt ("isPlayerThreePlaying", 0);
		PlayerPrefs.SetInt ("isPlayerFourPlaying", 0);

		// The delay and playback happen only when a source is assigned; without one the coroutine
		// ends at once.
		if (backgroundMusic != null)
		{
			yield return new WaitForSeconds (backgroundMusicDelay);
			backgroundMusic.Play();
		}
	}

	public void YButtonGo()
	{
		// Only the first call of a hold sets the deadline, so repeated calls while the button
		// stays down keep it fixed: pressed at 10 s with a 1.5 s hold, it stays 11.5 s.
		if (!isYButtonBeingHeld)
		{
			isYButtonBeingHeld = true;
			yButtonStartTime = Time.timeSinceLevelLoad + yButtonHoldTime;
		}
		yButtonText.text = "Starting...";
	}

	public void YButtonStop()
	{
		// Releasing ends the hold and puts the deadline back to Infinity.
		isYButtonBeingHeld = false;
		yButtonStartTime = Mathf.Infinity;
		yButtonText.text = "Start";
	}

	/// <summary>
	/// Nothing here checks isPlayerOneInPosition, so the count matches the seated slots only while
	/// each Set call is followed by exactly one Reset call for the same slot.
	/// </summary>
	public void SetPlayerOneShipPosition()
	{
		// Upper-left quarter, 5 units in front of the camera: at 1280x720, pixelWidth/4 is integer
		// division giving 320, and pixelHeight/1.5f gives 480 up from the bottom edge.
		playerOneShip.transform.position = camera.ScreenToWorldPoint (new Vector3 (camera.pixelWidth/4, camera.pixelHeight/1.5f, 5));
		 playerOneText.enabled = false;
		playerOneButtonIcon.enabled = false;
		isPlayerOneInPosition = true;
		PlayerPrefs.SetInt ("isPlayerOnePlaying", 1);
		currentPlayerCount++;
	}

	public void SetPlayerTwoShipPosition()
	{
		// Right-hand counterpart: pixelWidth/1.3f puts the ship about 985 px across at 1280, and
		// its depth is 7 instead of 5.
		playerTwoShip.transform.position = camera.ScreenToWorldPoint (new Vector3 (camera.pixelWidth/1.3f, camera.pixelHeight/1.5f, 7));
		 playerTwoText.enabled = false;
		playerTwoButtonIcon.enabled = false;
		isPlayerTwoInPosition = true;
		PlayerPrefs.SetInt ("isPlayerTwoPlaying", 1);
		currentPlayerCount++;
	}

	public void SetPlayerThreeShipPosition()
	{
		// Lower half: pixelHeight/4 gives 180 px at 720, with player one's x position and depth.
		playerThreeShip.transform.position = camera.ScreenToWorldPoint (new Vector3 (camera.pixelWidth/4, camera.pixelHeight/4, 5));
		 playerThreeText.enabled = false;
		playerThreeButtonIcon.enabled = false;
		isPlayerThreeInPosition = true;
		PlayerPrefs.SetInt ("isPlayerThreePlaying", 1);
		currentPlayerCount++;
	}

	public void SetPlayerFourShipPosition()
	{
		playerFourShip.transform.position = camera.ScreenToWorldPoint (new Vector3 (camera.pixelWidth/1.3f, camera.pixelHeight/4, 7));
		 playerFourText.enabled = false;
		playerFourButtonIcon.enabled = false;
		isPlayerFourInPosition = true;
		PlayerPrefs.SetInt ("isPlayerFourPlaying", 1);
		currentPlayerCount++;
	}

	/// <summary>
	/// Undoes SetPlayerOneShipPosition: ship back to the shared start point, prompt shown again,
	/// PlayerPrefs flag back to 0.
	/// </summary>
	public void ResetPlayerOneShipPosition()
	{
		playerOneShip.transform.position = startingShipPosition;
		playerOneText.enabled = true;
		playerOneButtonIcon.enabled = true;
		isPlayerOneInPosition = false;
		PlayerPrefs.SetInt ("isPlayerOnePlaying", 0);
		currentPlayerCount--;
	}

	public void ResetPlayerTwoShipPosition()
	{
		playerTwoShip.transform.position = startingShipPosition;
		playerTwoText.enabled = true;
		playerTwoButtonIcon.enabled = true;
		isPlayerTwoInPosition = false;
		PlayerPrefs.SetInt ("isPlayerTwoPlaying", 0);
		currentPlayerCount--;
	}

	public void ResetPlayerThreeShipPosition()
	{
		playerThreeShip.transform.position = startingShipPosition;
		playerThreeText.enabled = true;
		playerThreeButtonIcon.enabled = true;
		isPlayerThreeInPosition = false;
		PlayerPrefs.SetInt ("isPlayerThreePlaying", 0);
		currentPlayerCount--;
	}

	public void ResetPlayerFourShipPosition()
	{
		playerFourShip.transform.position = startingShipPosition;
		playerFourText.enabled = true;
		playerFourButtonIcon.enabled = true;
		isPlayerFourInPosition = false;
		PlayerPrefs.SetInt ("isPlayerFourPlaying", 0);
		currentPlayerCount--;
	}

	public void Update () {}
}
