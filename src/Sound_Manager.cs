using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the pet's sounds: each clip is named as its PetSound.
/// </summary>
public class Sound_Manager : MonoBehaviour {
	public AudioSource pet_source;
	public List<AudioClip> pet_clips = new List<AudioClip>();

	GlobalClass gv;

	void Awake () {
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) {
			gv.sound_manager = this;
		}
	}

	public void PlayPet (PetSound _sound) {
		foreach (AudioClip clip in pet_clips) {
			if (clip.name == _sound.ToString()) {
				pet_source.PlayOneShot(clip);
			}
		}
	}
}
