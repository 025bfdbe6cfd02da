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
	protected static void Run(float seconds) { Engine.Run(seconds); }

	protected static void Tap(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Frame();
		Input.ReleaseKey(key);
		Engine.Frame();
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
