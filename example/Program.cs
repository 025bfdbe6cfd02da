using System;
using System.Globalization;
using UnityEngine;

// Does Unity's part: registers the scenes, loads the first one and runs frames from typed input.
// Each line is KEY, "hold KEY SECONDS", "axis NAME VALUE", "mouse X Y" or "wait SECONDS".
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Input.SetJoystickNames("Pad 1", "Pad 2", "Pad 3", "Pad 4");
		Engine.LoadLevelNow(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
		Engine.Run(1);
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Execute(string[] words)
	{
		KeyCode key;
		if (words.Length == 0)
			return;
		if (words[0] == "wait" && words.Length == 2)
			Engine.Run(Number(words[1]));
		else if (words[0] == "hold" && words.Length == 3 && Enum.TryParse(words[1], true, out key))
		{
			Input.PressKey(key);
			Engine.Run(Number(words[2]));
			Input.ReleaseKey(key);
			Engine.Frame();
		}
		else if (words[0] == "axis" && words.Length == 3)
			Input.SetAxis(words[1], Number(words[2]));
		else if (words[0] == "mouse" && words.Length == 3)
			Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
		else if (words.Length == 1 && Enum.TryParse(words[0], true, out key))
		{
			Input.PressKey(key);
			Engine.Frame();
			Input.ReleaseKey(key);
			Engine.Frame();
		}
		else
			Console.WriteLine("Unknown input: " + string.Join(" ", words));
	}
}
