// Stand-in for Unity's camera, GUI, rendering, particle and audio components. Nothing is drawn or
// heard: GUIText changes and sounds played are written to Engine.output, the rest hold values.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;

		// The camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.camera : null;
			}
		}

		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }

		// A plain perspective: z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (position.x - rect.x * Screen.width - pixelWidth / 2) / (pixelHeight / 2);
			float y = (position.y - rect.y * Screen.height - pixelHeight / 2) / (pixelHeight / 2);
			return transform.position + transform.rotation * new Vector3(x * halfHeight, y * halfHeight, position.z);
		}
	}

	public class GUIText : Behaviour
	{
		[SerializeField] string shown = "";
		public int fontSize;

		// Writes the text whenever what it shows changes.
		public string text
		{
			get { return shown; }
			set
			{
				if (value == shown)
					return;
				shown = value;
				if (awake)
					Engine.Log("[" + name + "] " + (value ?? "").Replace("\n", " / "));
			}
		}
	}

	public class Texture : Object { }

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[NonSerialized] bool ownMaterial;

		// Like Unity, the first use gives this renderer its own copy of the material.
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					sharedMaterial = new Material { name = sharedMaterial.name + " (Instance)", color = sharedMaterial.color };
					ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play() { Engine.Log("[sound] " + (clip != null ? clip.name : "no clip")); }
	}
}
