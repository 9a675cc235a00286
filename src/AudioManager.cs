/*
 * Awake publishes this instance statically; PlayExplosionBomb plays the clip through the object's
 * AudioSource.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public static AudioManager Instance;
	public AudioClip explosionBomb;

	void Awake () {
		Instance = this;
	}

	public void PlayExplosionBomb () {
		GetComponent<AudioSource>().PlayOneShot(explosionBomb);
	}
}
