/*
 * Handles bubbles that reach the floor. It removes the bubble's value from both MainController
 * lists and flags the floor hit. It then checks for a new level when no loaded values remain, or
 * recalculates the target otherwise. Finally it destroys the bubble, plays a sound and leaves a
 * skull where the bubble was.
 */
using UnityEngine;
using System.Collections;

public class FloorDetector : MonoBehaviour
{
	private AudioSource audio;
	public GameObject skull;
	void OnCollisionEnter2D (Collision2D coll)
	{
		// Only a name made of one digit plus "-Bubble" passes the check below. For "7-Bubble" the
		// value is 7 and the rest is "-Bubble".
		string index = coll.gameObject.name.Substring (0, 1);
		string removeNumFromString = coll.gameObject.name.Substring (1, coll.gameObject.name.Length-1);
		if (removeNumFromString == "-Bubble") {
			MainController.loadNumbersArrayList.Remove (int.Parse (index));
			MainController.selectedNumbersArrayList.Remove (int.Parse (index));
			MainController.floorCollision = true;
            coll.gameObject.tag = "deselected";
			if (MainController.loadNumbersArrayList.Count == 0) {
                MainController.checkAndStartNewLevelIfPossible();

			} else {

                MainController.calulateTotal();
            }
			// The position is copied before Destroy so the skull can appear where the bubble was.
			Vector3 loc = coll.gameObject.transform.position;
			Destroy(coll.gameObject);
			if (MainController.soundCurrentStatus == 1) {
				audio = GetComponent<AudioSource> ();
				audio.Play ();
			}
			StartCoroutine (ShowLoss (loc, 2f));


		}	
	}



	IEnumerator ShowLoss (Vector3 position, float delay)
	{

		GameObject skullCreated = Instantiate (skull);
		skullCreated.transform.position = position;

		// Nothing follows the wait, so the skull stays in the scene.
		yield return new WaitForSeconds (delay);

	}


}
