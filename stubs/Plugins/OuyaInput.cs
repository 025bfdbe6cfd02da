// Stand-in for the third-party OuyaInput controller plug-in, written from the game's calls. Pad N
// (OuyaPlayer.P01 is 1) reads Unity's joystick N buttons and named axes through UnityEngine.Input.
using UnityEngine;

public static class OuyaInput
{
	static bool continuousScanning;
	static DeadzoneType deadzoneType;
	static float deadzone;
	static string[] controllers = new string[0];

	public static void SetContinuousScanning(bool active) { continuousScanning = active; }

	public static void SetDeadzone(DeadzoneType type, float radius)
	{
		deadzoneType = type;
		deadzone = radius;
	}

	// Takes the connected pads from Unity's joystick list; without continuous scanning only once.
	public static void UpdateControllers()
	{
		if (continuousScanning || controllers.Length == 0)
			controllers = Input.GetJoystickNames();
	}

	static bool Connected(OuyaPlayer player) { return player > OuyaPlayer.None && (int)player <= controllers.Length; }

	// Button M of pad N is Unity's JoystickNButtonM.
	static KeyCode Key(OuyaButton button, OuyaPlayer player)
	{
		return KeyCode.Joystick1Button0 + ((int)player - 1) * 20 + (int)button;
	}

	public static bool GetButton(OuyaButton button, OuyaPlayer player) { return Connected(player) && Input.GetKey(Key(button, player)); }
	public static bool GetButtonDown(OuyaButton button, OuyaPlayer player) { return Connected(player) && Input.GetKeyDown(Key(button, player)); }
	public static bool GetButtonUp(OuyaButton button, OuyaPlayer player) { return Connected(player) && Input.GetKeyUp(Key(button, player)); }

	// The input axis named "Joy1_LX" and so on. With a CircularClip deadzone, a stick whose (X, Y)
	// is shorter than the deadzone reads 0 on both axes.
	public static float GetAxis(OuyaAxis axis, OuyaPlayer player)
	{
		if (!Connected(player))
			return 0;
		float value = Raw(axis, player);
		if (deadzoneType == DeadzoneType.CircularClip && axis <= OuyaAxis.RY)
		{
			OuyaAxis partner = (OuyaAxis)((int)axis ^ 1);
			if (new Vector3(value, Raw(partner, player), 0).magnitude < deadzone)
				return 0;
		}
		return value;
	}

	static float Raw(OuyaAxis axis, OuyaPlayer player) { return Input.GetAxis("Joy" + (int)player + "_" + axis); }
}
