using UnityEngine;

public class AudioController : MonoBehaviour {

	private static AudioController instance;

	public AudioClip[] clips;
	public AudioSource audioSource;

	void Awake() {
		instance = this;
	}

	// Plays the clip of that name through the scene's audio source.
	public static void playSound(AudioName audioName) {
		foreach(AudioClip clip in instance.clips) {
			if(clip.name == audioName.ToString()) {
				instance.audioSource.clip = clip;
				instance.audioSource.Play();
			}
		}
	}
}
