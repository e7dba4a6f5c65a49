/*
 * Drives one falling numbered bubble. On its first frame it picks a value from 1 to 8, loads the
 * matching sprite, renames itself "N-Bubble", adds the value to MainController's loaded list and
 * sets its gravity from the current round. Clicks toggle the bubble between the "selected" and
 * "deselected" tags and add or remove its value in MainController's selected list, then ask
 * MainController to check the total. When MainController raises destroyBubbles, the first bubble
 * to notice clears the flag and bursts every selected bubble, adding 10 points for each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleController : MonoBehaviour
{
	public int ranNum;
	private bool bubbleCreated;
	private int bubbleValue;
	private bool selected;
	private Color initialColor;
	private float xPosition;
	private float yPosition;
	public ParticleSystem explosion;
	private ArrayList BubbleColor = new ArrayList ();
	public Color color1;
	private string prevGameObj = string.Empty;
	/// <summary>
	/// Static, so every bubble shares it, and each bubble's Start reloads it from PlayerPrefs.
	/// </summary>
	private static int clickCount;
	private int highGravity;
	private int midGravity;
	private int lowGravity;
	private AudioSource audio;

    
	void Start ()
	{
		clickCount = PlayerPrefs.GetInt ("ClickCount");
		Debug.Log ("clickCount = " + clickCount);

		// Example: a saved count of 15 gives low, mid and high gravity of 2, 3 and 4. A count of
		// 10 or 20 falls to the else branch and gives 20, 40 and 60.
		if (clickCount > 10 && clickCount < 20) { 
			highGravity = 4;
			midGravity = 3;
			lowGravity = 2;
		} else {
			highGravity = 60;
			midGravity = 40;
			lowGravity = 20;
		}
		// Defers picking the value to the first Update, which also sets the sprite, name and
		// gravity.
		bubbleCreated = true;
		BubbleColorPopulate ();
		audio = GetComponent<AudioSource> ();
	}

	void Update ()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();
		// destroyBubbles is static and is cleared at once, so only the first bubble to run Update
		// this frame bursts the selected bubbles for all of them.
		if (MainController.destroyBubbles) {
			MainController.destroyBubbles = false;
			GameObject[] objs = GameObject.FindGameObjectsWithTag ("selected");
			for (int i = 0; i < objs.Length; i++) {
				// Names have the form "N-Bubble", so the first character is the value, and N-1
				// picks its burst colour.
				string index = objs [i].name.Substring (0, 1);
				getBubbleColor (int.Parse (index) - 1);
				explosion.startColor = color1;
				Instantiate (explosion, objs [i].transform.position, objs [i].transform.rotation);
				Destroy (objs [i]);
				MainController.totalScore += 10;
			}
			MainController.destroyDone = true;
            MainController.checkAndStartNewLevelIfPossible();
 		} else {
			if (bubbleCreated) {
				bubbleCreated = false;
				// Random.Range with int arguments excludes the upper bound, so values run from 1
				// to 8.
				ranNum = Random.Range (1, 9);
				bubbleValue = ranNum;
				Sprite spriteImg = Resources.Load<Sprite> ("Sprites/pinball/" + ranNum.ToString ());
				if (spriteImg == null) {
					Debug.LogError ("Null Object");
				}
				spriteRenderer.sprite = spriteImg;
				// Setting the renderer's name renames the whole GameObject. The burst loop above
				// and the floor detector both parse this name.
				spriteRenderer.name = ranNum.ToString () + "-Bubble";
				MainController.loadNumbersArrayList.Add (ranNum);
				Rigidbody2D rigidBody = GetComponent<Rigidbody2D> ();
				// Rounds 1 to 5 use low gravity, 6 and 7 use mid, and 8 to 10 use high. From round
				// 11 on, the body keeps whatever scale it already has.
				if (MainController.currentRound < 6)
					rigidBody.gravityScale = lowGravity;
				else if (MainController.currentRound < 8) {
					rigidBody.gravityScale = midGravity;
				} else if (MainController.currentRound < 11) {
					rigidBody.gravityScale = highGravity;
				}
			}
		}
	}

	public void restoreBubbleValue ()
	{
		if (selected) {
			LoadBubbleImages ();
			selected = false;
			gameObject.tag = "deselected";
			for (int i = 0; i < MainController.selectedNumbersArrayList.Count; i++) {
				// Only this bubble's own entry goes; another selected bubble with the same number
				// keeps its entry.
				if ((int)MainController.selectedNumbersArrayList [i] == bubbleValue) {
					MainController.selectedNumbersArrayList.Remove (bubbleValue);
					break;
				}

			}
			// An empty list after a restore tells MainController that every selected bubble has
			// been put back.
			if (MainController.selectedNumbersArrayList.Count == 0) {
				MainController.bubbleValuesRestored = true;
			}
		}
	}

	void OnMouseDown ()
	{
		// Clicks are ignored while the game is paused. Otherwise each click toggles the selection
		// and rechecks the total.
		if (MainController.paused == false) {
			if (!selected) {
				selected = true;
				gameObject.tag = "selected";
				LoadBubbleSelectorImages ();
				MainController.selectedNumbersArrayList.Add (bubbleValue);
				MainController.checkTotal ();
			} else {
				selected = false;
				gameObject.tag = "deselected";
				LoadBubbleImages ();
				// ArrayList.Remove drops only the first equal value, so a single entry goes even
				// when other bubbles share the number.
				MainController.selectedNumbersArrayList.Remove (bubbleValue);
				MainController.checkTotal ();
			}
		}
	}

	void LoadBubbleSelectorImages ()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();
		spriteRenderer.sprite = Resources.Load<Sprite> ("Sprites/pinball/" + bubbleValue.ToString () + "_selected");
	}

	void LoadBubbleImages ()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer> ();
		spriteRenderer.sprite = Resources.Load<Sprite> ("Sprites/pinball/" + bubbleValue.ToString ());
	}
	
	void BubbleColorPopulate ()
	{

		//Red
		BubbleColor.Add ("255,0,0");
		//Blue
		BubbleColor.Add ("0,0,255");
		// Green
		BubbleColor.Add ("0,128,0");
		// Maroon
		BubbleColor.Add ("128,0,0");
		//Orange
		BubbleColor.Add ("255,69,0");
		//Magenta
		BubbleColor.Add ("139,0,139");
		//Yellow
		BubbleColor.Add ("255,255,0");
		//Cyan
		BubbleColor.Add ("0,255,255");
		//Gray
		BubbleColor.Add ("128,128,128");
	}

	void getBubbleColor (int bubbleId)
	{
		int r, g, b;
		// Entry bubbleId is the colour of value bubbleId + 1, so value 1 (bubbleId 0) bursts red
		// like its sprite.
		string rgb = BubbleColor [bubbleId].ToString ();
		string[] rgbArr = rgb.Split (new char[]{ ',' });

		r = int.Parse (rgbArr [0]);
		g = int.Parse (rgbArr [1]);
		b = int.Parse (rgbArr [2]);
		color1 = new Color32 ((byte)r, (byte)g, (byte)b, 255);
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		if (collision.gameObject.tag == "obstacle") {
			// The sound plays only when this obstacle differs from the last one hit, so repeated
			// bounces on the same obstacle stay silent. It also needs soundCurrentStatus to be 1.
			if (prevGameObj != collision.gameObject.name) {
				prevGameObj = collision.gameObject.name;
				if (MainController.soundCurrentStatus == 1) {
					audio.Play ();
				}
			}
		}
	}

	public static void IncreaseClickCount ()
	{
		// Only the static count changes here. PlayerPrefs is not written, and the next bubble's
		// Start reloads the saved value over it.
		clickCount++;
	}




}
