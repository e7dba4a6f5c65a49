/*
 * Runs the in-game HUD. Start picks fonts and, for Sinhala, the label texts, and Update rewrites
 * score, lives, level, round and target from MainController's statics every frame. Update also
 * starts banner coroutines for particular level and round pairs. It starts them again every frame,
 * but the rewardShown, levelBadgeShown and tutorialShown flags make every later call exit at once.
 * In level 1 it adds a tip sequence that freezes the bubbles, names the numbers that make the
 * target, and releases the bubbles once the score changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUITextHandler : MonoBehaviour
{
	public Text scorelLabel;
	public Text totalLeftLives;
	public Text level;
	public Text round;
	public Text total;
	public Text rewardText;

	public GameObject rewardPanel;
	public Text tutorialText;
	public GameObject tutorialPanel;
	public GameObject levelBadge;
	public Text levelBadgeText;
	/// <summary>
	/// These flags stop the coroutines that Update restarts each frame from showing twice. Update's
	/// else branch clears rewardShown and levelBadgeShown; tutorialShown is never cleared.
	/// </summary>
	private bool rewardShown = false;
	private bool tutorialShown = false;
	private bool levelBadgeShown = false;
	/// <summary>
	/// Set at the end of the opening tutorial; tips wait for it.
	/// </summary>
	private bool readyToPlay = false;
	private bool tipShown;
	/// <summary>
	/// The target when the last tip was started, so each new target gets at most one tip.
	/// </summary>
	private int previousTotal;
	/// <summary>
	/// Counts tip starts: counts 0 to 2 show a tip, 3 shows the good-luck message, and later counts
	/// show nothing.
	/// </summary>
	private int tipCount;
	private long initTotalScore;
	/// <summary>
	/// One value for all bubbles. freezeBalls leaves it holding the last bubble's gravity, and
	/// unfreezeBalls applies that value to every bubble.
	/// </summary>
	private float originalGravity;

    public Text btnTxtResume;
    public Text btnTxtExitViaPause;
    public Text btnTxtGameOverMainMenu;
    public Text btnTxtLevelChangeMainMenu;
    public Text btnTxtNextLevel;
    public Text txtPauseScreen;
    public Text txtGameOverScreen;
    public Text txtLevelChangeScreen;

    /// <summary>
    /// Start overwrites both defaults from LanguageSelection and the active scene.
    /// </summary>
    private int lang = 1;
	private int currentSceneIndex = 1;

	void Start ()
	{
		currentSceneIndex = SceneManager.GetActiveScene ().buildIndex;
		lang = LanguageSelection.lang;

		// Only 0 and 1 are handled; any other value keeps the fonts and texts set in the scene.
		if (lang == 0) {
			scorelLabel.font = Resources.Load<Font> ("Fonts/Technology");
			level.font = Resources.Load<Font> ("Fonts/Technology");
			round.font = Resources.Load<Font> ("Fonts/Technology");
			total.font = Resources.Load<Font> ("Fonts/PoetsenOne-Regular");
			rewardText.font = Resources.Load<Font> ("Fonts/Technology-Bold");
			tutorialText.font = Resources.Load<Font> ("Fonts/PoetsenOne-Regular");
            levelBadgeText.font = Resources.Load<Font>("Fonts/Technology-Bold");
            btnTxtResume.font = Resources.Load<Font>("Fonts/Technology");
            btnTxtExitViaPause.font = Resources.Load<Font>("Fonts/Technology");
            btnTxtGameOverMainMenu.font = Resources.Load<Font>("Fonts/Technology");
            btnTxtLevelChangeMainMenu.font = Resources.Load<Font>("Fonts/Technology");
            btnTxtNextLevel.font = Resources.Load<Font>("Fonts/Technology");
            txtPauseScreen.font = Resources.Load<Font>("Fonts/Technology");
            txtGameOverScreen.font = Resources.Load<Font>("Fonts/Technology");
            txtLevelChangeScreen.font = Resources.Load<Font>("Fonts/Technology");
        }

        if (lang == 1)
        {
            scorelLabel.font = Resources.Load<Font>("Fonts/FM-Malithi");
            level.font = Resources.Load<Font>("Fonts/FM-Malithi");
            round.font = Resources.Load<Font>("Fonts/FM-Malithi");
            total.font = Resources.Load<Font>("Fonts/FM-Malithi");
            rewardText.font = Resources.Load<Font>("Fonts/FM-Malithi");
            tutorialText.font = Resources.Load<Font>("Fonts/FM-Malithi");
            levelBadgeText.font = Resources.Load<Font>("Fonts/FM-Malithi");
            btnTxtResume.font = Resources.Load<Font>("Fonts/FM-Malithi");
            btnTxtExitViaPause.font = Resources.Load<Font>("Fonts/FM-Malithi");
            btnTxtGameOverMainMenu.font = Resources.Load<Font>("Fonts/FM-Malithi");
            btnTxtLevelChangeMainMenu.font = Resources.Load<Font>("Fonts/FM-Malithi");
            btnTxtNextLevel.font = Resources.Load<Font>("Fonts/FM-Malithi");

            btnTxtResume.text = "È.gu huq";
            btnTxtExitViaPause.text = "m%Odk fukqj";
            btnTxtGameOverMainMenu.text = "m%Odk fukqj";
            btnTxtLevelChangeMainMenu.text = "m%Odk fukqj";
            btnTxtNextLevel.text = "B<Õ f,dalh";
            txtPauseScreen.font = Resources.Load<Font>("Fonts/FM-Malithi");
            txtGameOverScreen.font = Resources.Load<Font>("Fonts/FM-Malithi");
            txtLevelChangeScreen.font = Resources.Load<Font>("Fonts/FM-Malithi");
            txtPauseScreen.text = "úrduh";
            txtGameOverScreen.text = "ygk bjrhs";
            txtLevelChangeScreen.text = "f,djla ch.;a;d";
        }

	}

	void Update ()
	{

		totalLeftLives.text = MainController.totalLeftLives.ToString ();

		// The labels are rebuilt every frame, so they follow MainController's statics without any
		// change notification.
		if (lang == 0) {
            scorelLabel.text = "Score " + MainController.totalScore.ToString();
            level.text = "Level " + MainController.currentLevel.ToString();
            round.text = "Round : " + MainController.currentRound.ToString();
            total.text = "Target \n" + MainController.Total.ToString();

        }

        if (lang == 1)
        {
            scorelLabel.text = ",l=Kq " + MainController.totalScore.ToString();
            level.text = "uÜgu " + MainController.currentLevel.ToString();
            round.text = "jgh  : " + MainController.currentRound.ToString();
            total.text = "b,lalh \n" + MainController.Total.ToString();
        }
        // The opening tutorial runs only in the scene with build index 1.
        if (MainController.currentLevel == 1 && MainController.currentRound == 1 && currentSceneIndex == 1)
        {
            StartCoroutine (ShowTutorialMessage (4f));

        }
        else if (MainController.currentLevel == 1 && MainController.currentRound == 6)
        {
            if (lang == 0)
            {
                StartCoroutine(ShowRewardMessage("Awesome!", 2f, "Only 5 More Rounds to Go!", 2.5f));
            }
            if (lang == 1)
            {
                StartCoroutine(ShowRewardMessage("wmQrehsæ", 2f, ";j jg 5 hsæ", 2.5f));
            }
        }
        else if (MainController.currentLevel == 2 && MainController.currentRound == 1)
        {
            StartCoroutine (ShowLevelBadge (MainController.currentLevel));
            if (lang == 0)
            {
                StartCoroutine(ShowRewardMessage(string.Empty, 2.5f, "Medium Gravity!", 1.5f));
            }
            if (lang == 1)
            {
                StartCoroutine(ShowRewardMessage(string.Empty, 2.5f, "idudkH .=re;ajhæ", 1.5f));
            }
        }
        else if (MainController.currentLevel == 2 && MainController.currentRound == 6)
        {
            if (lang == 0)
            {
                StartCoroutine(ShowRewardMessage("Superb!", 2f, "Only 5 More Rounds to Go!", 2.5f));
            }
            if (lang == 1)
            {
                StartCoroutine(ShowRewardMessage("úYsIaGhsæ", 2f, ";j jg 5 hsæ", 2.5f));
            }
        }
        else if (MainController.currentLevel == 3 && MainController.currentRound == 1)
        {
            if (lang == 0)
            {
                StartCoroutine(ShowLevelBadge(MainController.currentLevel));
                StartCoroutine(ShowRewardMessage(string.Empty, 2.5f, "High Gravity!", 1.5f));
            }

            // For Sinhala only the badge is shown here; no gravity message follows it.
            if (lang == 1)
            {
                StartCoroutine(ShowLevelBadge(MainController.currentLevel));
            }

        }
        else if (MainController.currentLevel == 3 && MainController.currentRound == 6)
        {
            if (lang == 0)
            {
                StartCoroutine(ShowRewardMessage("Excellent!", 2f, "Only 5 More Rounds to Go!", 2.5f));
            }

            if (lang == 1)
            {
                StartCoroutine(ShowRewardMessage("kshuhsæ", 2f, ";j jg 5 hsæ", 2.5f));
            }
        }
        else
        {
			// Any other level and round pair clears the flags so the next matching pair shows its
			// banner again. It also hides the reward panel at once.
			rewardShown = false;
			levelBadgeShown = false;
			rewardText.enabled = false;
			rewardPanel.SetActive (false);

		}

		// Tips run only in level 1 when PlayerPrefs "Scene" is 1.
		if (MainController.currentLevel == 1 && PlayerPrefs.GetInt ("Scene") == 1) {
			bool choose = false;
			GameObject[] objs = GameObject.FindGameObjectsWithTag ("deselected");
			if (objs.Length > 0) {
				// Only the first deselected bubble found is checked, and its y must be below 300.
				float y = objs [0].transform.position.y;
				if (y < 300) {
					choose = true;
				}

				// StartCoroutine runs ShowTip up to its first yield before the tipCount++ below.
				// So the delay uses the old count, while freezeBalls, which runs after the wait,
				// sees the new one.
				if (choose && readyToPlay && previousTotal != MainController.Total) {
					choose = false;
					tipShown = false;
					previousTotal = MainController.Total;
					if (tipCount < 3) {
						StartCoroutine (ShowTip (5f));
					} else if (tipCount == 3) {
						StartCoroutine (ShowGoodLuck (4f));
					}
					tipCount++;
					tipShown = true;
					
				}

			}
		}
	}

	IEnumerator ShowLevelBadge (int level)
	{
		if (!levelBadgeShown) {
			levelBadgeShown = true;
			levelBadge.SetActive (true);
            if (lang == 0)
            {
                levelBadgeText.text = "LEVEL " + level;
            }

            if (lang == 1)
            {
                levelBadgeText.text = "uÜgu " + level;
            }
            yield return new WaitForSeconds (2f);
			levelBadge.SetActive (false);
		}
	}

	IEnumerator ShowRewardMessage (string message1, float delay1, string message2, float delay2)
	{
		// While message1 is empty, as in round 1 of levels 2 and 3, the panel keeps its state and
		// the text is blank for delay1. Then message2 shows for delay2 and both are hidden.
		// Example: "Medium Gravity!" appears after 2.5 s and stays for 1.5 s.
		if (!rewardShown) {
			rewardShown = true;
			Debug.Log ("Reward Message", this.gameObject);
			if (message1 != string.Empty) {
				rewardPanel.SetActive (true);
				rewardText.enabled = true;
			}
			rewardText.text = message1;
			yield return new WaitForSeconds (delay1);
			if (message2 != string.Empty) {
				rewardPanel.SetActive (true);
				rewardText.enabled = true;
			}
			rewardText.text = message2;
			yield return new WaitForSeconds (delay2);
			rewardText.enabled = false;
			rewardPanel.SetActive (false);
		}
	}

	IEnumerator ShowTutorialMessage (float delay1)
	{
		// Timeline: the instruction shows for delay1 (4 s from Update), then a 0.5 s gap, the
		// level title for 1 s and the gravity message for 1 s. After that, readyToPlay lets tips
		// start.
		if (!tutorialShown) {
			tutorialShown = true;
			tutorialPanel.SetActive (true);
			tutorialText.enabled = true;
            if (lang == 0)
            {
                tutorialText.text = "Select Numbers to Make the Target Total";
            }
            if (lang == 1)
            {
                tutorialText.text = "b,lalh yefokak fnda, f;darkak";
            }

            yield return new WaitForSeconds(delay1);
			tutorialText.enabled = false;
			tutorialPanel.SetActive (false);
			yield return new WaitForSeconds (0.5f);
			rewardPanel.SetActive (true);
			rewardText.enabled = true;
            if (lang == 0)
            {
                rewardText.text = "Level 1";
            }

            if (lang == 1)
            {
                rewardText.text = "uÜgu 1";
            }
            yield return new WaitForSeconds (1f);
            if (lang == 0)
            {
                rewardText.text = "Low Gravity!";
            }

            if (lang == 1)
            {
                rewardText.text = "wvq .=re;ajhæ";
            }
            yield return new WaitForSeconds (1f);
			rewardText.enabled = false;
			rewardPanel.SetActive (false);
            readyToPlay = true;


		}
	}

	IEnumerator ShowTip (float delay1)
	{
		// Example: the first tip waits 1 s, then freezes with tipCount 1 and gravity 0.01. The
		// second waits 1.5 s with gravity 0.2, and the third waits 3 s with gravity 0.5.
		if (tipCount == 0) {
			yield return new WaitForSeconds (1f);
		} else if (tipCount == 1) {
			yield return new WaitForSeconds (1.5f);
		} else if (tipCount == 2) {
			yield return new WaitForSeconds (3f);
		} else {
			yield return new WaitForSeconds (3f);
		}

		tutorialPanel.SetActive (true);
		tutorialText.enabled = true;
        if (lang == 0)
        {
            tutorialText.text = "Tip: Select " + MainController.tipNumbersToAdd + " to make Target " + MainController.Total.ToString();
        }

        if (lang == 1)
        {
            tutorialText.text = "b.sh ( b,lalh " + MainController.Total.ToString() + " yefokak wxl " + MainController.tipNumbersToAdd + " f;darkak";
        }
        freezeBalls ();
		// Records the score so the wait below ends when a burst adds points, which is when the
		// bubbles are released.
		initTotalScore = MainController.totalScore;
		yield return new WaitWhile (() => MainController.totalScore == initTotalScore);
		unfreezeBalls ();
		tutorialText.enabled = false;
		tutorialPanel.SetActive (false);
	}


	IEnumerator ShowGoodLuck (float delay1)
	{
		// Waits while the score still equals the one recorded by the last tip, so the message
		// shows at once if that score has already changed.
		yield return new WaitWhile (() => MainController.totalScore == initTotalScore);
		tutorialPanel.SetActive (true);
		tutorialText.enabled = true;
        if (lang == 0)
        {
            tutorialText.text = "Good Luck!";
        }

        if (lang == 1)
        {
            tutorialText.text = "ch fõjdæ";
        }
        yield return new WaitForSeconds (delay1);
		tutorialText.enabled = false;
		tutorialPanel.SetActive (false);


	}

	void freezeBalls ()
	{
		// 0.5 applies when tipCount is 0 or 3 and above. See ShowTip for the count each tip sees.
		float slowedGravity = 0.5f;
		if (tipCount == 1) {
			slowedGravity = 0.01f;
		} else if (tipCount == 2) {
			slowedGravity = 0.2f;
		}
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("deselected");
		for (int i = 0; i < objs.Length; i++) {
			originalGravity = objs [i].GetComponent<Rigidbody2D> ().gravityScale;
			objs [i].GetComponent<Rigidbody2D> ().gravityScale = slowedGravity;
			// Zeroing the velocity stops the bubble at once, and the small gravity then lets it
			// drift down slowly.
			objs [i].GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		}
		objs = GameObject.FindGameObjectsWithTag ("selected");
		for (int i = 0; i < objs.Length; i++) {
			originalGravity = objs [i].GetComponent<Rigidbody2D> ().gravityScale;
			objs [i].GetComponent<Rigidbody2D> ().gravityScale = slowedGravity;
			objs [i].GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		}
	}

	void unfreezeBalls ()
	{
		// Every tagged bubble gets the one saved scale, whatever scale it had before freezing.
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("deselected");
		for (int i = 0; i < objs.Length; i++) {
			objs [i].GetComponent<Rigidbody2D> ().gravityScale = originalGravity;
		}
		objs = GameObject.FindGameObjectsWithTag ("selected");
		for (int i = 0; i < objs.Length; i++) {
			objs [i].GetComponent<Rigidbody2D> ().gravityScale = originalGravity;
		}
	}
}
