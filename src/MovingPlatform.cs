/*
 * Slides its object left at 10 units per second, scaled by frame time.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {

	void Start () {

	}

	void Update () {
		transform.Translate(-10 * Time.deltaTime, 0, 0);
	}
}
