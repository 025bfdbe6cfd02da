/*
 * Checks what the round scene builds at start: spawn points, loose coins, HUD placement, the round
 * counter and carried cash from HighScoreManager, camera viewports for each player count, camera
 * follow and zoom limits, and the generated world. StartRound takes two flags and then the
 * one-based numbers of the joined players.
 */
using UnityEngine;
using Xunit;

public class SetUpTests : RoundTest
{
	[Fact]
	public void JoinedPlayersSpawnAtTheirStartWithLooseCashAndTheRoundCounted()
	{
		Load(2);
		Run(0.6f);
		Tap(KeyCode.Alpha1);
		Tap(KeyCode.Alpha3);
		// Holding pad three's Y for 1.6 seconds loads the round with players one and three, so
		// player two has no ship.
		Hold(Pad(3, OuyaButton.Y), 1.6f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(new Vector3(-1, 10, 0), Player(1).transform.position);
		Assert.Equal(new Vector3(-1, 8, 0), Player(3).transform.position);
		Assert.Null(Player(2));
		Assert.Equal(11, Object.FindObjectsOfType(typeof(PickupCoin_C)).Length);
		Assert.Null(GameObject.Find("PlayerOneCash").transform.parent);
		Assert.Equal(new Vector3(0.5f, 0.9f, 0), GameObject.Find("TimeHUD").transform.position);
		Assert.Equal(1, HighScoreManager.currentRound);
		Assert.Contains("Round 1 of 3.", Output);
		Tap(KeyCode.Escape);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ALaterRoundCarriesEachPlayersCashOver()
	{
		HighScoreManager.currentRound = 1;
		HighScoreManager.playerTwoCash = 321;
		StartRound(true, false, 2);
		// Starting a round increments the counter, so the round after round 1 is round 2 and loads
		// each saved cash total instead of the starting 50.
		Assert.Equal(2, HighScoreManager.currentRound);
		Assert.Equal(321, Wallet(2).myCash);
		Run(0.1f);
		Assert.Equal("$321", Wallet(2).cashGUI.text);
	}

	[Fact]
	public void AFirstRoundKeepsTheStartingCashAndARoundPastTheLastIsFlagged()
	{
		HighScoreManager.playerTwoCash = 321;
		StartRound(true, false, 2);
		Assert.Equal(50, Wallet(2).myCash);
		HighScoreManager.currentRound = 3;
		Load(3);
		// With the counter already at the last of three rounds, loading still increments it to 4
		// and logs a warning.
		Assert.Equal(4, HighScoreManager.currentRound);
		Assert.Contains("Already at max rounds!", Output);
	}

	/// <summary>
	/// Each row gives x, y, width and height per camera: one player fills the screen, two split
	/// into top and bottom halves, three put the first two in the top quarters and the third across
	/// the bottom half, and four use quadrants.
	/// </summary>
	[Theory]
	[InlineData(new[] { 2 }, new[] { 0f, 0, 1, 1 })]
	[InlineData(new[] { 1, 3 }, new[] { 0f, 0.5f, 1, 0.5f, 0, 0, 1, 0.5f })]
	[InlineData(new[] { 2, 3 }, new[] { 0f, 0.5f, 1, 0.5f, 0, 0, 1, 0.5f })]
	[InlineData(new[] { 1, 2, 4 }, new[] { 0f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0, 0, 1, 0.5f })]
	[InlineData(new[] { 2, 3, 4 }, new[] { 0f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0, 0, 1, 0.5f })]
	[InlineData(new[] { 1, 2, 3, 4 }, new[] { 0f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0, 0, 0.5f, 0.5f, 0.5f, 0, 0.5f, 0.5f })]
	public void EachPlayersCameraGetsItsViewport(int[] players, float[] rects)
	{
		string[] names = { "PlayerOneCamera", "PlayerTwoCamera", "PlayerThreeCamera", "PlayerFourCamera" };
		StartRound(true, false, players);
		for (int i = 0; i < players.Length; i++)
		{
			Rect rect = GameObject.Find(names[players[i] - 1]).camera.rect;
			Assert.Equal(new[] { rects[4 * i], rects[4 * i + 1], rects[4 * i + 2], rects[4 * i + 3] }, new[] { rect.x, rect.y, rect.width, rect.height });
		}
		// The first camera sits at z -48 with two players and at -60 otherwise.
		Assert.Equal(players.Length == 2 ? -48 : -60, GameObject.Find(names[players[0] - 1]).transform.position.z);
	}

	[Fact]
	public void TheCameraFollowsItsShipInsideTheMapAndZooms()
	{
		StartRound(true, false, 1);
		GameObject camera = GameObject.Find("PlayerOneCamera");
		Place(Player(1), 30, 3);
		Run(2);
		Assert.Equal(30, camera.transform.position.x, 1);
		Assert.Equal(3, camera.transform.position.y, 1);
		Place(Player(1), 150, -30);
		Run(2);
		// A ship at (150, -30) leaves the camera clamped at x 125, y -5.
		Assert.Equal(new Vector3(125, -5, -60), camera.transform.position);
		CameraScript_C zoom = camera.GetComponent<CameraScript_C>();
		zoom.myTarget = Obj("Buoy", -20, 2).transform;
		Run(2);
		Assert.Equal(-20, camera.transform.position.x, 1);
		zoom.ZoomIn();
		// From -60, one zoom in moves 0.75 toward the plane and one zoom out moves 0.5 away:
		// -59.25, then -59.75.
		Assert.Equal(-59.25f, camera.transform.position.z);
		zoom.ZoomOut();
		Assert.Equal(-59.75f, camera.transform.position.z);
		for (int i = 0; i < 200; i++)
			zoom.ZoomIn();
		// Repeated zooming stops near z -20 going in and near -100 going out.
		Assert.InRange(camera.transform.position.z, -20, -19);
		for (int i = 0; i < 400; i++)
			zoom.ZoomOut();
		Assert.InRange(camera.transform.position.z, -100.5f, -100);
	}

	[Fact]
	public void TheWorldIsGeneratedOnThePlayPlane()
	{
		StartRound(false, false, 1);
		GameObject[] planets = GameObject.FindGameObjectsWithTag("Planet");
		Assert.InRange(planets.Length, 4, 5);
		foreach (GameObject planet in planets)
		{
			Assert.Equal(0, planet.transform.position.z);
			Assert.InRange(planet.transform.position.y, -15, 15);
			foreach (GameObject other in planets)
				Assert.True(other == planet || Vector3.Distance(other.transform.position, planet.transform.position) >= 10);
		}
		foreach (string station in new[] { "MinerStore(Clone)", "BrokenStore(Clone)", "PoliceStation(Clone)", "PirateBase(Clone)" })
		{
			Vector3 place = GameObject.Find(station).transform.position;
			Assert.InRange(Mathf.Abs(place.x), 30, 125);
			Assert.InRange(place.y, -10, 10);
		}
		GameObject[] asteroids = GameObject.FindGameObjectsWithTag("Asteroid");
		Assert.True(asteroids.Length > 20);
		foreach (GameObject asteroid in asteroids)
		{
			Assert.Equal(0, asteroid.transform.position.z);
			Assert.True(Mathf.Abs(asteroid.transform.position.x) > 30);
		}
		Engine.Frame();
		// After one frame there are at least twice as many pickups as asteroids.
		Assert.True(Count("Pickup") >= 2 * asteroids.Length);
		Assert.Equal("Skybox", RenderSettings.skybox.name);
	}
}
