/*
 * Drives the start-up scene and the player select scene (level 2) with the GameTest helpers: Load
 * picks a scene by index, Run advances game time, and Tap or Hold press keyboard keys or pad
 * buttons. Each test then reads the PlayerPrefs flags, the select script's fields and the loaded
 * level, which together form the handoff into the round scene (level 3).
 */
using UnityEngine;
using Xunit;

public class PlayerSelectTests : GameTest
{
	[Fact]
	public void StartUpMovesOnToTheSelectScreenWithItsAsteroidRingOrbiting()
	{
		Load(0);
		Assert.Contains("Ta da!", Output);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(30, Application.targetFrameRate);
		Run(2.1f);
		Assert.Equal(2, Application.loadedLevel);
		Run(0.1f);
		GameObject[] ring = System.Array.FindAll(Object.FindObjectsOfType(typeof(GameObject)) as GameObject[], go => go.GetComponent<RotateAroundScript>() != null);
		Assert.Equal(12, ring.Length);
		Vector3 before = ring[0].transform.position;
		Run(1);
		Vector3 after = ring[0].transform.position;
		Assert.NotEqual(before, after);
		// Equal horizontal distance from the origin to two decimals shows the ring turns about the
		// vertical axis instead of drifting outward.
		Assert.Equal(new Vector3(before.x, 0, before.z).magnitude, new Vector3(after.x, 0, after.z).magnitude, 2);
	}

	[Fact]
	public void PlayersJoinAndLeaveWithKeysAndPadsAndAYHoldStartsTheRound()
	{
		Load(2);
		C_PlayerSelectScript select = Object.FindObjectOfType(typeof(C_PlayerSelectScript)) as C_PlayerSelectScript;
		// Input is ignored for the first half second, so the test waits before joining.
		Run(0.6f);
		Tap(KeyCode.Alpha1);
		Tap(Pad(2, OuyaButton.O));
		Assert.Equal(1, PlayerPrefs.GetInt("isPlayerOnePlaying"));
		Assert.Equal(1, PlayerPrefs.GetInt("isPlayerTwoPlaying"));
		Assert.Equal(2, select.currentPlayerCount);
		Assert.False(select.playerOneText.enabled);
		// Pressing a joined player's key again leaves the count at two; it does not toggle the
		// player out.
		Tap(KeyCode.Alpha1);
		Assert.Equal(2, select.currentPlayerCount);
		Tap(Pad(2, OuyaButton.A));
		Assert.Equal(0, PlayerPrefs.GetInt("isPlayerTwoPlaying"));
		Assert.Equal(1, select.currentPlayerCount);
		Assert.True(select.playerTwoText.enabled);
		// Leaving puts player two's ship back at this spot and shows the join prompt again.
		Assert.Equal(new Vector3(-0.87f, 13.67f, 0), select.playerTwoShip.transform.position);
		Hold(Pad(1, OuyaButton.Y), 1);
		Assert.Equal("Starting...", select.yButtonText.text);
		// After a one-second Y hold the prompt reads Starting..., but the level changes only 0.6
		// seconds later.
		Assert.Equal(2, Application.loadedLevel);
		Run(0.6f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("playerCount"));
	}

	[Fact]
	public void ReturnStartsAOnePlayerKeyboardGameAsPlayerFour()
	{
		Load(2);
		C_PlayerSelectScript select = Object.FindObjectOfType(typeof(C_PlayerSelectScript)) as C_PlayerSelectScript;
		select.backgroundMusic = select.confirmSound;
		HighScoreManager.currentRound = 3;
		Run(0.6f);
		Tap(KeyCode.Alpha2);
		// Return starts at once with player four on keyboard, clears player two, who joined by
		// key, and resets the round counter from 3, so the round reports 1 of 3.
		Tap(KeyCode.Return);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("playerCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("isPlayerFourPlaying"));
		Assert.Equal(0, PlayerPrefs.GetInt("isPlayerTwoPlaying"));
		Assert.Equal(1, PlayerPrefs.GetInt("KeyboardControlsOnOff"));
		Engine.Frame();
		Assert.Contains("Round 1 of 3.", Output);
	}

	[Fact]
	public void InputIsIgnoredForHalfASecondAndLeavingCancelsAPendingStart()
	{
		Load(2);
		C_PlayerSelectScript select = Object.FindObjectOfType(typeof(C_PlayerSelectScript)) as C_PlayerSelectScript;
		Tap(KeyCode.Alpha3);
		Assert.Equal(0, select.currentPlayerCount);
		Run(0.5f);
		Tap(KeyCode.Alpha3);
		Tap(KeyCode.Alpha9);
		Assert.Equal("Starting...", select.yButtonText.text);
		// Player three leaving empties the lobby, so the pending start is cancelled and the prompt
		// is reset and hidden.
		Tap(KeyCode.Alpha7);
		Assert.Equal("Start", select.yButtonText.text);
		Assert.False(select.yButtonText.enabled);
		Run(2);
		Assert.Equal(2, Application.loadedLevel);
	}
}
