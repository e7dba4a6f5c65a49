/*
 * When sound is on, plays the attached audio once after a random delay of up to 0.2 seconds,
 * staggering effects created together.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {

	private AudioSource audio;

	void Start () {
		audio = GetComponent<AudioSource>();
		if (MainController.soundCurrentStatus == 1) {
			float delay = UnityEngine.Random.Range(0.0f,0.2f);
			audio.PlayDelayed(delay);
		}
	}

}
