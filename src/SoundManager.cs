/*
 * Plays a one-shot clip from Resources under "Sounds/" on its own temporary object, but only while
 * the static sound flag is set.
 */
using UnityEngine;

public class SoundManager {
	public static bool SoundEnabled = true;

	public static bool MusicEnabled = true;
	
	public static void PlaySound(string name) {
		if (SoundEnabled) {
			GameObject sound = new GameObject ("Sound");
			AudioSource audioSource = sound.AddComponent<AudioSource>();
			audioSource.clip = Resources.Load<AudioClip>("Sounds/" + name);
			audioSource.Play();
			GameObject.DontDestroyOnLoad(sound);
			// Removes the object once the clip's length in seconds has elapsed.
			GameObject.Destroy(sound,audioSource.clip.length);
		}
	}
}
