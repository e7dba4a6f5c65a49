/*
 * Slides its object left at 50 units per second, scaled by frame time.
 */
using UnityEngine;

public class MovingPlatformFast : MonoBehaviour {

	void Start () {

	}
	
	void Update () {
		transform.Translate(-50 * Time.deltaTime, 0, 0);
	}
}
