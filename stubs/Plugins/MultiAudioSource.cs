// Stand-in for the third-party MultiAudioSource split-screen audio plug-in, written from the
// game's calls: a one-shot sound at a point, on a temporary object.
using UnityEngine;

public static class MultiAudioSource
{
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }

	// Plays the clip from a temporary object at the point, destroyed when the clip ends.
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
	{
		GameObject player = new GameObject("One shot audio");
		player.transform.position = position;
		AudioSource source = player.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		Object.Destroy(player, clip.length);
	}
}
