using UnityEngine;

public static partial class Scenes
{
	static void ActionPhase()
	{
	}

	static void Results()
	{
	}
}
