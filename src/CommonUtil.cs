using UnityEngine;

public class CommonUtil {

	/// <summary>
	/// Plays a clip once at a position, from an audio source that goes when the clip ends.
	/// </summary>
	public static void PlayOneShotClipAt (AudioClip clip, Vector3 position, float volume) {
		GameObject oneShotAudio = new GameObject("One shot audio");
		oneShotAudio.transform.position = position;
		AudioSource audioSource = oneShotAudio.AddComponent<AudioSource>();
		audioSource.clip = clip;
		audioSource.volume = volume;
		audioSource.Play();
		Object.Destroy(oneShotAudio, clip.length);
	}
}
