using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is global, so tests run one at a time and each starts from a reset.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Engine.output = log;
		UnityEngine.Random.seed = 7;
		Scenes.Register();
		Input.SetJoystickNames("Pad 1", "Pad 2", "Pad 3", "Pad 4");
		HighScoreManager.currentRound = 0;
		HighScoreManager.playerOneCash = HighScoreManager.playerTwoCash = -1;
		HighScoreManager.playerThreeCash = HighScoreManager.playerFourCash = -1;
		BaseDesignScript_C.enemyCount = 0;
		EconomyScript_C.blueShardCount = EconomyScript_C.redShardCount = 0;
		EconomyScript_C.yellowShardCount = EconomyScript_C.greenShardCount = 0;
	}

	public void Dispose() { Engine.output = Console.Out; }

	protected static void Load(int level) { Engine.LoadLevelNow(level); }

	// A scene of the test's own, built as the editor would hold it.
	protected static void Scene(Action build)
	{
		Engine.RegisterScene(99, build);
		Load(99);
	}

	protected static GameObject Obj(string name, float x, float y, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}
	protected static void Run(float seconds) { Engine.Run(seconds); }

	// The release comes in a frame with the given number of physics steps.
	protected static void Tap(KeyCode key, int fixedSteps = 1)
	{
		Input.PressKey(key);
		Engine.Frame();
		Input.ReleaseKey(key);
		Engine.Frame(fixedSteps);
	}

	protected static void Hold(KeyCode key, float seconds)
	{
		Input.PressKey(key);
		Engine.Run(seconds);
		Input.ReleaseKey(key);
		Engine.Frame();
	}

	// Pad N's button, as the OuyaInput stand-in reads it.
	protected static KeyCode Pad(int player, OuyaButton button) { return KeyCode.Joystick1Button0 + (player - 1) * 20 + (int)button; }

	protected static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	protected string Output { get { return log.ToString(); } }
}

// A round of the action phase, started as the select screen leaves it.
public abstract class RoundTest : GameTest
{
	static readonly string[] numbers = { "One", "Two", "Three", "Four" };
	protected GameObject settings;

	// With quiet set, no world is generated and the loose cash is taken away.
	protected void StartRound(bool quiet, bool keyboard, params int[] players)
	{
		foreach (int p in players)
			PlayerPrefs.SetInt("isPlayer" + numbers[p - 1] + "Playing", 1);
		PlayerPrefs.SetInt("playerCount", players.Length);
		PlayerPrefs.SetInt("KeyboardControlsOnOff", keyboard ? 1 : 0);
		Load(3);
		settings = GameObject.Find("DesignSettings");
		if (quiet)
		{
			World.spawnNothing = true;
			foreach (PickupCoin_C coin in UnityEngine.Object.FindObjectsOfType(typeof(PickupCoin_C)))
				UnityEngine.Object.Destroy(coin.gameObject);
		}
		Engine.Frame();
	}

	protected NewWorldGeneratorScript_C World { get { return settings.GetComponent<NewWorldGeneratorScript_C>(); } }
	protected EconomyScript_C Economy { get { return settings.GetComponent<EconomyScript_C>(); } }

	protected static GameObject Player(int number) { return GameObject.Find("Player" + numbers[number - 1] + "(Clone)"); }
	protected static PlayerWalletScript_C Wallet(int number) { return Player(number).GetComponent<PlayerWalletScript_C>(); }
	protected static InventoryScript_C Inventory(int number) { return Player(number).GetComponent<InventoryScript_C>(); }

	protected static void Place(GameObject go, float x, float y)
	{
		go.transform.position = new Vector3(x, y, 0);
		if (go.rigidbody != null)
			go.rigidbody.velocity = Vector3.zero;
	}

	protected static GameObject Spawn(GameObject prefab, float x, float y)
	{
		return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity) as GameObject;
	}

	// A loose shard, flown into by the ship once it has come free.
	protected GameObject Feed(GameObject ship, int ore)
	{
		GameObject[] shards = { Economy.blutoniumPrefab, Economy.reddiumPrefab, Economy.yellerPrefab, Economy.verdinePrefab };
		GameObject shard = Spawn(shards[ore], ship.transform.position.x, ship.transform.position.y + 20);
		Engine.Frame();
		Place(shard, ship.transform.position.x, ship.transform.position.y);
		Engine.Frame();
		return shard;
	}

	protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
}
