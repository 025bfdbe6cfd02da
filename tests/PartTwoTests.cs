/*
 * Each test builds a scene of its own through GameTest.Scene, puts one or a few scripts on plain
 * objects, sets their fields directly or by reflection, then runs frames and checks positions,
 * PlayerPrefs, GUIText, the loaded level and the log. Loot builds the pickup used by both loot
 * tests.
 */
using UnityEngine;
using Xunit;

// The older scripts and those of their own (see the README), each on an object built as the editor
// would hold it.
public class PartTwoTests : GameTest
{
	[Fact]
	public void LevelIndicatorRaisesAStoredScoreResetsItOnXAndSlidesBack()
	{
		// After the scene loads the test expects "5" to read 15 while "6" keeps 40, so a stored 3
		// is raised and 40 is left.
		PlayerPrefs.SetInt("5", 3);
		PlayerPrefs.SetInt("6", 40);
		LevelIndicator five = null;
		Scene(() =>
		{
			five = Obj("Five", 2, 1).AddComponent<LevelIndicator>();
			five.mySceneNumber = 5;
			Obj("Six", -2, 1).AddComponent<LevelIndicator>().mySceneNumber = 6;
		});
		Assert.Equal(15, PlayerPrefs.GetInt("5"));
		Assert.Equal(40, PlayerPrefs.GetInt("6"));
		Engine.Frame();
		// After the first frame the indicator set at x = 2 is 11 to 21 units to the right, and 1 s
		// later it is back at 2 to two decimal places.
		Assert.InRange(five.transform.position.x, 13, 23);
		Run(1);
		Assert.Equal(2, five.transform.position.x, 2);
		// Tapping X resets the other stored score too: "6" goes from 40 to 15.
		Tap(KeyCode.X);
		Assert.Equal(15, PlayerPrefs.GetInt("6"));
		Assert.Contains("ALERT:  X pressed, high scores reset.", Output);
	}

	[Fact]
	public void SceneChangerLoadsItsSceneAfterItsDelay()
	{
		Scene(() =>
		{
			SceneChanger changer = Obj("Changer", 0, 0).AddComponent<SceneChanger>();
			changer.sceneNumberToChangeTo = 2;
			changer.changeSceneDelayInSeconds = 1;
		});
		// The test's own scene is level 99, so 99 at 0.9 s and 2 at 1.1 s bracket the 1 s delay.
		Run(0.9f);
		Assert.Equal(99, Application.loadedLevel);
		Run(0.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TimerScriptCountsDownPopsItsFontAtTheLastSecondsAndLoadsAtZero()
	{
		GUIText shown = null;
		Scene(() =>
		{
			GameObject timer = Obj("Timer", 0, 0);
			shown = timer.AddComponent<GUIText>();
			shown.fontSize = 20;
			timer.AddComponent<TimerScript>().countDownSeconds = 7;
		});
		// From 7 s the first frame shows 00:07; the font is still 20 at about 1.9 s, and at 00:05
		// it is between 21 and 27; after the rest runs out, level 4 loads.
		Engine.Frame();
		Assert.Equal("00:07", shown.text);
		Run(1.9f);
		Assert.Equal(20, shown.fontSize);
		Run(0.14f);
		Assert.Equal("00:05", shown.text);
		Assert.InRange(shown.fontSize, 21, 27);
		Run(5.1f);
		Assert.Contains("Time is Over", Output);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void AsteroidScriptSpinsAndShowsOnlyWhileAPlayerIsNear()
	{
		GameObject player = null, asteroid = null;
		Scene(() =>
		{
			player = Obj("Player", 50, 0, "Player");
			asteroid = Obj("Asteroid", 0, 0);
			// Starting at z = 3 with the player 50 units away, within 1 s the asteroid has spun,
			// sits at z = 0 and is shown.
			asteroid.transform.position = new Vector3(0, 0, 3);
			asteroid.AddComponent<Rigidbody>();
			asteroid.AddComponent<Renderer>();
			asteroid.AddComponent<AsteroidScript>();
		});
		Run(0.5f);
		Quaternion before = asteroid.transform.rotation;
		Run(0.5f);
		Assert.NotEqual(before.ToString(), asteroid.transform.rotation.ToString());
		Assert.Equal(0, asteroid.transform.position.z);
		Assert.True(asteroid.renderer.enabled);
		// At 70 units it hides and stops spinning, and at 10 it shows again, so the nearness limit
		// lies between 50 and 70.
		player.transform.position = new Vector3(70, 0, 0);
		Run(1);
		Assert.False(asteroid.renderer.enabled);
		before = asteroid.transform.rotation;
		Run(0.5f);
		Assert.Equal(before.ToString(), asteroid.transform.rotation.ToString());
		player.transform.position = new Vector3(10, 0, 0);
		Run(1);
		Assert.True(asteroid.renderer.enabled);
	}

	/// <summary>
	/// Used as the single entry of each loot list, so every drop is a Pickup-tagged object with a
	/// Rigidbody.
	/// </summary>
	static GameObject Loot()
	{
		GameObject loot = Engine.Prefab("Loot");
		loot.tag = "Pickup";
		loot.AddComponent<Rigidbody>();
		return loot;
	}

	[Fact]
	public void CometLootScriptDropsOnATimerAndScattersMoreWhenDestroyed()
	{
		CometLootScript comet = null;
		Scene(() =>
		{
			comet = Obj("Comet", 5, 5).AddComponent<CometLootScript>();
			comet.LootList = new[] { Loot() };
			// With min and max delay both 1 s: no pickup at 0.9 s, one at 1.1 s on z = 0, two by
			// 2.1 s; destruction adds 5 to 9, for 7 to 11 in all.
			comet.minDropDelayInSeconds = comet.maxDropDelayInSeconds = 1;
			comet.deathDrop = true;
		});
		Run(0.9f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Pickup"));
		Run(0.2f);
		GameObject dropped = GameObject.FindGameObjectWithTag("Pickup");
		Assert.Equal(0, dropped.transform.position.z);
		Run(1);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Pickup").Length);
		Object.Destroy(comet.gameObject);
		Engine.Frame();
		Assert.InRange(GameObject.FindGameObjectsWithTag("Pickup").Length, 7, 11);
	}

	[Fact]
	public void LootScriptDropsOneOnDestroyOrSaysThereIsNone()
	{
		GameObject full = null, empty = null;
		Scene(() =>
		{
			full = Obj("Full", 3, 0);
			full.AddComponent<Rigidbody>();
			// The object with a loot list drops one pickup at its own position, (3, 0, 0), and the
			// one without logs "No loot!".
			full.AddComponent<LootScript>().LootDrops = new[] { Loot() };
			empty = Obj("Empty", -3, 0);
			empty.AddComponent<Rigidbody>();
			empty.AddComponent<LootScript>();
		});
		Run(0.5f);
		Object.Destroy(full);
		Object.Destroy(empty);
		Engine.Frame();
		GameObject loot = GameObject.FindGameObjectWithTag("Pickup");
		Assert.Equal(new Vector3(3, 0, 0), loot.transform.position);
		Assert.Single(GameObject.FindGameObjectsWithTag("Pickup"));
		Assert.Contains("No loot!", Output);
	}

	[Fact]
	public void RotationWanderingAndAudioScriptsRunOnTheirObjects()
	{
		RotationScript spinner = null, wrong = null;
		GameObject wanderer = null, speaker = null;
		Scene(() =>
		{
			// "y" turns the spinner to 19 degrees about y in 0.4 s, while "Y" on the other one is
			// rejected, leaving identity and a logged message.
			spinner = Obj("Spinner", 0, 0).AddComponent<RotationScript>();
			spinner.isRotating = true;
			spinner.rotationAxis = "y";
			spinner.rotationSpeed = 1;
			wrong = Obj("Wrong", 0, 0).AddComponent<RotationScript>();
			wrong.isRotating = true;
			wrong.rotationAxis = "Y";
			wanderer = Obj("Wanderer", 10, 10);
			wanderer.AddComponent<WanderingScript>().speed = 0.5f;
			speaker = Obj("Speaker", 4, 0);
			// 4410 samples at 44100 Hz make a 0.1 s clip in the stub; it is expected to play twice
			// in the 4.4 s run.
			speaker.AddComponent<AudioTestScript>().sound = AudioClip.Create("beep", 4410, 1, 44100, false);
		});
		Run(0.4f);
		Assert.Equal(Quaternion.Euler(0, 19, 0).ToString(), spinner.transform.rotation.ToString());
		Assert.Equal(Quaternion.identity.ToString(), wrong.transform.rotation.ToString());
		Assert.Contains("Not rotating since rotationAxis is set incorrectly.", Output);
		// The private waypoint is read by reflection; after 0.2 s the wanderer is nearer to it or
		// has a new one, and it lies on z = 0 within 60 units of (10, 10).
		Vector3 waypoint = Field<Vector3>(wanderer.GetComponent<WanderingScript>(), "waypoint");
		float distance = Vector3.Distance(wanderer.transform.position, waypoint);
		Run(0.2f);
		Assert.True(Vector3.Distance(wanderer.transform.position, waypoint) < distance || Field<Vector3>(wanderer.GetComponent<WanderingScript>(), "waypoint") != waypoint);
		Assert.Equal(0, waypoint.z);
		Assert.InRange(Vector3.Distance(waypoint, new Vector3(10, 10, 0)), 0, 60);
		Run(3.8f);
		Assert.Equal(2, Output.Split("[sound] beep").Length - 1);
		// With a 1.5 radius collider, set at (20, 0, 0) facing the origin and its waypoint forced
		// to the origin, one frame is expected to leave it at x = 19.5.
		wanderer.AddComponent<SphereCollider>().radius = 1.5f;
		wanderer.transform.position = new Vector3(20, 0, 0);
		wanderer.transform.LookAt(Vector3.zero);
		foreach (string field in new[] { "waypoint", "nextWaypointTime" })
			typeof(WanderingScript).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(wanderer.GetComponent<WanderingScript>(), field == "waypoint" ? (object)Vector3.zero : 1000f);
		Engine.Frame();
		Assert.Equal(19.5f, wanderer.transform.position.x, 3);
	}

	[Fact]
	public void GlobalAudioScriptGivesTheOffsetFromTheClosestPlayerOrFarAwayWithNone()
	{
		Scene(() => Obj("Listener", 1, 1).AddComponent<GlobalAudioScript>());
		// With no Player-tagged object the offset is (300, 300, 300) and a message is logged.
		Assert.Equal(new Vector3(300, 300, 300), GlobalAudioScript.GetRelativePositionOfClosestPlayer(Vector3.zero));
		Assert.Contains("No player found, so spawning sound very far away.", Output);
		Obj("Player", 2, 3, "Player");
		// The offset is the point minus the closest player: (5, 2, 0) - (2, 3, 0) = (3, -1, 0).
		// Next, (9, 1, 0) is about 1.4 from (10, 0) against 7.3 from (2, 3), giving (-1, 1, 0).
		Assert.Equal(new Vector3(3, -1, 0), GlobalAudioScript.GetRelativePositionOfClosestPlayer(new Vector3(5, 2, 0)));
		Obj("Player", 10, 0, "Player");
		Assert.Equal(new Vector3(-1, 1, 0), GlobalAudioScript.GetRelativePositionOfClosestPlayer(new Vector3(9, 1, 0)));
		Engine.Frame();
		// After a frame the static myPosition holds the listener's own position.
		Assert.Equal(new Vector3(1, 1, 0), GlobalAudioScript.myPosition);
	}

	[Fact]
	public void PlayerSelectScriptSetsAndResetsEachShipAndSavedFlag()
	{
		PlayerSelectScript select = null;
		string[] numbers = { "One", "Two", "Three", "Four" };
		Scene(() =>
		{
			GameObject cameraObject = Obj("Camera", 0, 0);
			cameraObject.transform.position = new Vector3(0, 0, -10);
			cameraObject.AddComponent<Camera>();
			select = cameraObject.AddComponent<PlayerSelectScript>();
			select.yButtonText = Obj("YText", 0, 0).AddComponent<GUIText>();
			foreach (string n in numbers)
			{
				// Each ship, text and icon field is found by its name pattern and filled by
				// reflection, one set per player number.
				typeof(PlayerSelectScript).GetField("player" + n + "Ship").SetValue(select, Obj(n, 0, 0));
				typeof(PlayerSelectScript).GetField("player" + n + "Text").SetValue(select, Obj(n + "Text", 0, 0).AddComponent<GUIText>());
				typeof(PlayerSelectScript).GetField("player" + n + "ButtonIcon").SetValue(select, Obj(n + "Icon", 0, 0).AddComponent<GUITexture>());
			}
		});
		// A saved flag set before the first frame reads 0 after it.
		PlayerPrefs.SetInt("isPlayerThreePlaying", 1);
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("isPlayerThreePlaying"));
		foreach (string n in numbers)
		{
			// Placing each ship saves its playing flag, hides its text and brings it above z = -6;
			// four calls give a count of 4, and each reset undoes this, returning the ship to
			// (-0.87, 13.67, 0).
			typeof(PlayerSelectScript).GetMethod("SetPlayer" + n + "ShipPosition").Invoke(select, null);
			Assert.Equal(1, PlayerPrefs.GetInt("isPlayer" + n + "Playing"));
			Assert.True(Field<bool>(select, "isPlayer" + n + "InPosition"));
			Assert.False(Field<GUIText>(select, "player" + n + "Text").enabled);
			Assert.True(Field<GameObject>(select, "player" + n + "Ship").transform.position.z > -6);
		}
		Assert.Equal(4, Field<int>(select, "currentPlayerCount"));
		foreach (string n in numbers)
		{
			typeof(PlayerSelectScript).GetMethod("ResetPlayer" + n + "ShipPosition").Invoke(select, null);
			Assert.Equal(0, PlayerPrefs.GetInt("isPlayer" + n + "Playing"));
			Assert.Equal(new Vector3(-0.87f, 13.67f, 0), Field<GameObject>(select, "player" + n + "Ship").transform.position);
			Assert.True(Field<GUITexture>(select, "player" + n + "ButtonIcon").enabled);
		}
		Assert.Equal(0, Field<int>(select, "currentPlayerCount"));
		select.YButtonGo();
		Assert.Equal("Starting...", select.yButtonText.text);
		select.YButtonStop();
		Assert.Equal("Start", select.yButtonText.text);
	}

	[Fact]
	public void ResolutionSetterAndPlatformDeleterDoTheirWorkBeforeTheFirstFrame()
	{
		Scene(() =>
		{
			Obj("Resolution", 0, 0).AddComponent<ResolutionSetter>();
			Obj("Platform", 0, 0).AddComponent<PlatformDeleter>();
		});
		// The Platform object is already gone once the scene loads, before any frame; the
		// resolution reads 1280 by 720 full screen after the first.
		Assert.Null(GameObject.Find("Platform"));
		Engine.Frame();
		Assert.Equal(1280, Screen.width);
		Assert.Equal(720, Screen.height);
		Assert.True(Screen.fullScreen);
	}
}
