/*
 * Registers the builders for scenes 0, 2, 3 and 4, and provides the helpers that make named scene
 * objects, blank clips, textures, materials, GUI texts and icons. Also builds scene 0, which sets
 * the resolution and changes the scene, and scene 2, the player select screen.
 */
using UnityEngine;

// The game's scenes, built in code the way the Unity scenes held them. Art and sounds are blank
// placeholders with names.
public static partial class Scenes
{
	public static void Register()
	{
		// No builder is registered for index 1, so loading level 1 finds nothing in Engine's scene
		// dictionary and throws.
		Engine.RegisterScene(0, StartUp);
		Engine.RegisterScene(2, PlayerSelect);
		Engine.RegisterScene(3, ActionPhase);
		Engine.RegisterScene(4, Results);
	}

	/// <summary>
	/// Unlike Engine.Prefab, this makes a scene object, optionally under parent, with the given
	/// tag.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// A clip of 44100 samples in one channel at 44100 Hz, which is one second long.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }
	/// <summary>
	/// Tex and Mat make a new object on every call, with only the name set.
	/// </summary>
	static Texture Tex(string name) { return new Texture { name = name }; }
	static Material Mat(string name) { return new Material { name = name }; }

	/// <summary>
	/// Every GUI text here uses font size 20 and starts with the given text, empty unless one is
	/// passed.
	/// </summary>
	static GUIText Text(string name, Transform parent = null, string text = "")
	{
		GUIText guiText = Obj(name, parent).AddComponent<GUIText>();
		guiText.fontSize = 20;
		guiText.text = text;
		return guiText;
	}

	static GUITexture Icon(string name, string texture, Transform parent = null)
	{
		GUITexture icon = Obj(name, parent).AddComponent<GUITexture>();
		icon.texture = Tex(texture);
		return icon;
	}

	// Scene 0: sets the resolution, then moves on to the select screen after 2 s.
	static void StartUp()
	{
		Obj("Resolution").AddComponent<SetResolutionScript>();
		SceneChanger changer = Obj("SceneChanger").AddComponent<SceneChanger>();
		changer.sceneNumberToChangeTo = 2;
		changer.changeSceneDelayInSeconds = 2;
	}

	static GameObject MenuAsteroid(string name)
	{
		GameObject asteroid = Engine.Prefab(name);
		// A solid sphere of radius 2, with a material named after the prefab.
		asteroid.AddComponent<SphereCollider>().radius = 2;
		asteroid.AddComponent<Renderer>().sharedMaterial = Mat(name);
		return asteroid;
	}

	// Scene 2, the player select screen ("main menu"): a camera with the select script, the
	// four ships and the ring of asteroids orbiting the origin.
	static void PlayerSelect()
	{
		GameObject cameraObject = Obj("Main Camera", null, "MainCamera");
		cameraObject.transform.position = new Vector3(0, 10, -20);
		cameraObject.AddComponent<Camera>();
		C_PlayerSelectScript select = cameraObject.AddComponent<C_PlayerSelectScript>();
		select.yButtonText = Text("YButtonText");
		select.yButtonIcon = Icon("YButtonIcon", "yButton");
		string[] numbers = { "One", "Two", "Three", "Four" };
		GameObject[] ships = new GameObject[4];
		GUIText[] texts = new GUIText[4];
		GUITexture[] icons = new GUITexture[4];
		for (int i = 0; i < 4; i++)
		{
			ships[i] = Obj("Player" + numbers[i] + "Ship");
			// All four ships start at the same point.
			ships[i].transform.position = new Vector3(-0.87f, 13.67f, 0);
			ships[i].AddComponent<Renderer>().sharedMaterial = Mat("Ship" + numbers[i]);
			texts[i] = Text("Player" + numbers[i] + "Text", null, "Press O to join");
			icons[i] = Icon("Player" + numbers[i] + "ButtonIcon", "oButton");
		}
		select.playerOneShip = ships[0];
		select.playerTwoShip = ships[1];
		select.playerThreeShip = ships[2];
		select.playerFourShip = ships[3];
		select.playerOneText = texts[0];
		select.playerTwoText = texts[1];
		select.playerThreeText = texts[2];
		select.playerFourText = texts[3];
		select.playerOneButtonIcon = icons[0];
		select.playerTwoButtonIcon = icons[1];
		select.playerThreeButtonIcon = icons[2];
		select.playerFourButtonIcon = icons[3];
		select.confirmSound = Obj("ConfirmSound").AddComponent<AudioSource>();
		select.confirmSound.clip = Clip("warpIn");
		select.cancelSound = Obj("CancelSound").AddComponent<AudioSource>();
		select.cancelSound.clip = Clip("warpOut");
		MainMenuAsteroidScript ring = Obj("AsteroidRing").AddComponent<MainMenuAsteroidScript>();
		// Twelve asteroids, drawn from the three prefabs below.
		ring.asteroidCount = 12;
		ring.things = new[] { MenuAsteroid("MenuAsteroidA"), MenuAsteroid("MenuAsteroidB"), MenuAsteroid("MenuAsteroidC") };
	}
}
