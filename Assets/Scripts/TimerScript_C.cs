using UnityEngine;

public class TimerScript_C : MonoBehaviour {
	
	private float startTime;
	private float restSeconds;
	private int roundedRestSeconds;
	private int displaySeconds;
	private int displayMinutes;
	private float defaultFontSize;
	private int previousRestSeconds;
	public int sceneToLoad = 4; // Go to results screen by default - will need to change if the demo ever gets more pages.
	public int countDownSeconds = 220; // 3 mins and 40 seconds by default
	
	void Awake() {
		startTime = Time.time;
		defaultFontSize = guiText.fontSize; // Whatever the font size is at start, should become the default
	}
	
	void OnGUI() {
		float t = Time.time - startTime;
		// Calculate seconds until restart
		restSeconds = countDownSeconds - t;
		// For sound alert, once, as the count passes the minute
		if(restSeconds <= 60 && previousRestSeconds > 60) {
			print ("One Minute Left");
		}
		// No time left - go to the next level!
		if(restSeconds < 0) {
			LoadNextScene();
		}
		// Round rest seconds for display
		roundedRestSeconds = Mathf.CeilToInt(restSeconds);
		previousRestSeconds = roundedRestSeconds;
		// Display the time in minutes & seconds
		displaySeconds = roundedRestSeconds % 60;
		// With 219.3 seconds left, CeilToInt gives 220 and the display shows 03:40.
		displayMinutes = roundedRestSeconds / 60;
		
		// Pad the seconds e.g. 02 instead of 2
		guiText.text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
	}
	
	private void LoadNextScene() {
		HighScoreManager.SavePlayerScores(); // Make sure scores are added to our stats
		Application.LoadLevel(sceneToLoad);
	}
	
	// Let's us press F12 to end the timer for testing XD. If you use this to cheat at the game, you're still playing the game, so who cares.
	void Update () {
		if(Input.GetKeyUp(KeyCode.F12)) {
			print("Cheater! Ending round!");
			LoadNextScene();
		}
	}
}
