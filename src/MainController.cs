/*
 * Runs one game scene. It spawns a wave of bubbles for the current level and picks a random subset
 * of the loaded bubble values whose sum becomes the target Total. It then checks the player's
 * selected values against that target and advances rounds, levels and scenes. Other scripts share
 * state with it through public static fields and lists: they fill loadNumbersArrayList with
 * spawned values and selectedNumbersArrayList with picks, and flags such as floorCollision and
 * destroyBubbles carry signals between frames. Update consumes those flags each frame, and
 * progress, score, lives and sound persist through PlayerPrefs keys.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainController : MonoBehaviour {

	/// <summary>
	/// Kept as a long but cast to int whenever it is written to PlayerPrefs.
	/// </summary>
	public static long totalScore = 0;
	/// <summary>
	/// Score as it stood when the scene started; loadTutorial saves this instead of totalScore, so
	/// points earned in the interrupted scene are dropped.
	/// </summary>
	public static long preStartTotalScore = 0;
	public static int round = 0;
	public static int levelStartingScore = 0;
	/// <summary>
	/// Set to request a new wave; Update clears it after spawning, and
	/// checkAndStartNewLevelIfPossible sets it again.
	/// </summary>
	private static bool startExecute = false;
	public static int currentLevel = 1;
	public static int preCurrentLevel = 1;
	public static int currentRound = 1;
	/// <summary>
	/// Values of bubbles still in play; checkTotal removes matched values, and an empty list means
	/// the wave is cleared.
	/// </summary>
	public static ArrayList loadNumbersArrayList = new ArrayList ();
	/// <summary>
	/// Scratch copy that calulateTotal draws from without replacement.
	/// </summary>
	public static ArrayList loadNumbersArrayListCopy = new ArrayList ();
	/// <summary>
	/// Hint listing the values summed into Total, joined in the active language.
	/// </summary>
	public static string tipNumbersToAdd = string.Empty;
	/// <summary>
	/// The randomly drawn values whose sum is Total.
	/// </summary>
	private static ArrayList addNumbersArrayList = new ArrayList ();
	public static ArrayList selectedNumbersArrayList = new ArrayList ();

	public GameObject bubblePrefab;
	public GameObject createdBubble;
	public Transform barrelEnd;
	
	public static int Total = 0;
	private static int userTotal = 0;

	/// <summary>
	/// arrayListTaken, numbersLoaded and sumCalc are one-shot latches so Update computes Total once
	/// per wave; resetVariables clears them.
	/// </summary>
	private static bool arrayListTaken = false;
	private static bool numbersLoaded = false;
	private static bool sumCalc = false;
	private static bool levelCompleted = false;

	private static bool initailLevel = true;
	public static bool startCountDownTimer = false;
	public static bool resetDone = false;
	public static bool destroyBubbles = false;
	public static bool restoreBubblesValues = false;
	public static bool bubbleValuesRestored = false;
	public static bool checkReset = false;
	public static bool destroyDone = false;

	public static bool floorCollision = false;
	public static int totalLeftLives = 3;

	private bool bubbleLocated = false;

	public Slider progressBar;
	private int currentLife = 1;

	public Text progressText;
	public Text progressTextArt;

	/// <summary>
	/// Reallocated each wave as a square of the wave's bubble count.
	/// </summary>
	public static int[,] numberArray;

	public int restoreBubbleValue = 0;

	private bool destroyLives = false;

	public static bool paused = false;
	public GameObject pausePanel;

	private Scene activeScene;
	public static int currentSceneIndex = 1;

	public static int soundCurrentStatus;
	public Button soundControlButton;
	public Sprite soundDeactivatedImage;
	public Sprite soundActivatedImage;

	public GameObject gameOverPanel;
	private static bool gameOver = false;
	public Text txtGameOverScreen;
	public Text btnTxtGameOverMainMenu;

	private static bool changeScene = false;
	public GameObject levelChangePanel;
	public Text levelChangeScoreText;
	public GameObject heartRating;
	/// <summary>
	/// Indexed by remaining lives minus one on the level-change panel.
	/// </summary>
	private Sprite[] heartRatings;
	public static bool pausePanelActive = false;
	public Text txtPauseScreen;
	public Text btnTxtResume;
	public Text btnTxtExitViaPause;
	private AudioSource audio;
	/// <summary>
	/// Round in which the reward sound last played, so it plays once per round rather than every
	/// frame.
	/// </summary>
	private int rewardAudioPlayedLevel = 0;
	/// <summary>
	/// 0 selects the English strings and fonts, 1 the other string set.
	/// </summary>
	private static int lang = 0;

	private int highestScore = 0;

	/// <summary>
	/// Resets per-scene flags, saves this scene's build index as "Scene", then loads score, lives
	/// and level from PlayerPrefs, so the level of 1 set below is replaced by the saved one.
	/// </summary>
	void Start () {		
		progressBar.value = 0;
		lang = LanguageSelection.lang;

		startExecute = true;
		paused = false;
		gameOver = false;
		pausePanel.SetActive(false);
		levelChangePanel.SetActive(false);

		currentLevel = 1;
		currentRound = 1;
		activeScene = SceneManager.GetActiveScene (); 
		currentSceneIndex = activeScene.buildIndex;
		PlayerPrefs.SetInt("Scene",currentSceneIndex);
		highestScore = PlayerPrefs.GetInt("HighestScore");

		if (lang == 0) {
			progressText.font = Resources.Load<Font>("Fonts/PoetsenOne-Regular");
			// Counts remaining scenes out of nine; in scene 3 this reads "Only 6 More Game(s) to
			// Win!".
			progressText.text = "Only " + (9 - currentSceneIndex) + " More Game(s) to Win!";
		}
		if (lang == 1) {
			progressText.font = Resources.Load<Font>("Fonts/FM-Malithi");
			progressText.text = "Èkqug we;af;a ;j l%Svd " + (9 - currentSceneIndex) + " hsæ";
		}

		string progressTextArtString = string.Empty;
		// Emits " 4" for each scene reached and " 3" for the rest; in scene 3 the trimmed result
		// is "4 4 4 3 3 3 3 3 3".
		for (int i = 1; i <= 9; i++) {
			if (i <= currentSceneIndex) {
				progressTextArtString += " 4";
			}
			else {
				progressTextArtString +=  " 3";
			}
		}

		progressTextArt.text = progressTextArtString.TrimStart(' ');

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts with score 0,
		// lives 0 and level 0.
		totalScore = PlayerPrefs.GetInt("Score");
		preStartTotalScore = totalScore;
		totalLeftLives = PlayerPrefs.GetInt("Lives");
		currentLevel = PlayerPrefs.GetInt("Level");
		preCurrentLevel = currentLevel;

		soundCurrentStatus = PlayerPrefs.GetInt ("Sound");
		audio = GetComponent<AudioSource> ();

		heartRatings = Resources.LoadAll<Sprite> ("Sprites/pinball/bumps/Rewards");
	}

	/// <summary>
	/// Shows 10 on the slider while the level-change panel is open, otherwise the number of
	/// completed rounds.
	/// </summary>
	void Update () {
		if (levelChangePanel.activeSelf) {
			setProgressSlider (10);
		} else {
			setProgressSlider (currentRound - 1);
		}

		if (startExecute) {
			startExecute = false;
			changeSoundIcons ();

			// Level 2 gives 6 bubbles, so a 6x6 array.
			numberArray = new int[getNumberOfBubbles (currentLevel), getNumberOfBubbles (currentLevel)];

			selectedNumbersArrayList.Clear ();
			addNumbersArrayList.Clear ();

			// Spawns one bubble per value the level needs, all at the same point (100, 500, 0).
			for (int i = 0; i < getNumberOfBubbles (currentLevel); i++) {
				do {
					barrelEnd.position = new Vector3 (100, 500, 0);
					createdBubble = Instantiate (bubblePrefab, barrelEnd.position, Quaternion.identity);
					bubbleLocated = true;
				} while(!bubbleLocated);
			}
		}

		// Other code adds each spawned bubble's value to loadNumbersArrayList; once the count
		// reaches the wave size the values count as loaded, latched to fire once per wave.
		if (loadNumbersArrayList.Count == getNumberOfBubbles (currentLevel) && !arrayListTaken) {
			arrayListTaken = true;
			numbersLoaded = true;
		}

		// Clearing the selection here keeps picks made before the target existed from counting
		// toward it.
		if (numbersLoaded == true && !sumCalc) {
			sumCalc = true;
			calulateTotal ();
			selectedNumbersArrayList.Clear ();
		}

		// A floor hit costs one life unless the level is complete; at zero lives the score may
		// become the high score, every bubble is destroyed, lists and latches are cleared and the
		// game-over panel appears.
		if (floorCollision && !levelCompleted) {
			floorCollision = false;
			totalLeftLives -= 1;
			
			if (totalLeftLives <= 0) {
				gameOver = true;
				if (totalScore > highestScore) {
					PlayerPrefs.SetInt("HighestScore",(int)totalScore);
				}

				GameObject[] deselectdCoins = GameObject.FindGameObjectsWithTag ("deselected");
				for (int i = 0; i < deselectdCoins.Length; i++) {
					Destroy (deselectdCoins [i]);
				}
				
				GameObject[] selectedCoins = GameObject.FindGameObjectsWithTag ("selected");
				for (int i = 0; i < selectedCoins.Length; i++) {
					Destroy (selectedCoins [i]);
				}

				resetVariables ();
				loadNumbersArrayList.Clear ();
				addNumbersArrayList.Clear ();
				selectedNumbersArrayList.Clear ();
				revertLayerChanges ();
				gameOverPanel.SetActive (true);
				if (lang == 0) {
					txtGameOverScreen.font = Resources.Load<Font>("Fonts/Technology");
					txtGameOverScreen.text = "GAME OVER";
					btnTxtGameOverMainMenu.font = Resources.Load<Font>("Fonts/Technology");
					btnTxtGameOverMainMenu.text = "MAIN MENU";	
				}
				if (lang == 1) {
					txtGameOverScreen.font = Resources.Load<Font>("Fonts/FM-Malithi");
					txtGameOverScreen.text = "ygk mrdohs";
					btnTxtGameOverMainMenu.font = Resources.Load<Font>("Fonts/FM-Malithi");
					btnTxtGameOverMainMenu.text = "m%Odk fukqj";
				}
			}
			
			if (destroyLives) {				
				destroyLives = false;
			}
		}

		// changeScene is raised by checkAndStartNewLevelIfPossible. Scenes other than 9 show the
		// level-change panel and save progress with lives reset to 3, while scene 9 saves and
		// loads "GrandFinal".
		if (changeScene) {

			changeScene = false;
			destroyPreExistingObjects ();
			if (currentSceneIndex != 9) {

				if(soundCurrentStatus == 1) {
					audio.Play ();
				}
				levelChangePanel.SetActive (true);

				if (totalScore > highestScore) {
					PlayerPrefs.SetInt("HighestScore",(int)totalScore);
				}

				if (lang == 0) {
					levelChangeScoreText.font = Resources.Load<Font>("Fonts/Technology");
					levelChangeScoreText.text = "Total Score " + totalScore.ToString ();
				}
				if (lang == 1) {
					levelChangeScoreText.font = Resources.Load<Font>("Fonts/FM-Malithi");
					levelChangeScoreText.text = "Wmßu ,l=Kq " + totalScore.ToString ();
				}
	
				SpriteRenderer heartRatingSprite = heartRating.GetComponent<SpriteRenderer>();
				// Three remaining lives select heartRatings[2].
				heartRatingSprite.sprite = heartRatings[totalLeftLives-1];

				PlayerPrefs.SetInt ("Score", (int)totalScore);
				PlayerPrefs.SetInt ("Lives", 3);
				PlayerPrefs.SetInt ("Level", currentLevel);
				progressBar.value = 10;
			} else if (currentSceneIndex == 9) {
				saveGame();
				SceneManager.LoadScene ("GrandFinal");
			}
		}
		// While one of these level and round pairs holds, the reward sound plays once for the
		// round and the scene index is resaved every frame.
		if ((currentLevel == 1 && currentRound == 6) ||
			(currentLevel == 2 && (currentRound == 1 || currentRound == 6)) ||
			(currentLevel == 3 && (currentRound == 1 || currentRound == 6))) {
			if(soundCurrentStatus == 1 && rewardAudioPlayedLevel != currentRound) {
				rewardAudioPlayedLevel = currentRound;
				audio.Play ();
			}
			PlayerPrefs.SetInt ("Scene",SceneManager.GetActiveScene().buildIndex);
		}

	}

	/// <summary>
	/// Acts only after every loaded value has been matched. Level 2 at round 9 falls to the final
	/// else, lighting star 9 and moving to round 10. The next clear at round 10 moves to level 3,
	/// round 1, and resets the stars. Level 3 at round 9 with lives left raises changeScene
	/// instead. It finishes by clearing latches and requesting a new wave.
	/// </summary>
	public static void checkAndStartNewLevelIfPossible(){
		// Collected before branching but destroyed only when the level advances.
		GameObject[] explodeEffect = GameObject.FindGameObjectsWithTag ("Explosion");// to kill the main camera clone that is attached to particles
		if (loadNumbersArrayList.Count == 0) {
			destroyBubbles = false;
			if (currentSceneIndex == 1 && currentLevel == 1 && currentRound == 9 && totalLeftLives != 0 && !floorCollision) {
				changeScene = true;
			} else if (currentLevel == 3 && currentRound == 9 && totalLeftLives != 0 && !floorCollision) {
				changeScene = true;
			} else if (currentRound < 9) {
				setProgressStar (currentRound, true);// to set the star
				currentRound++;
			} else if (currentRound == 10) {
				currentLevel++;
				currentRound = 1;
				resetProgressStars ();
				foreach (GameObject g in explodeEffect) {
					Destroy (g);
				}
			} else {
				setProgressStar (currentRound, true);// to set the star
				currentRound++;
			}
			resetVariables ();
			startExecute = true;
		}
	}

 	/// <summary>
 	/// Levels 1 to 3 give 4, 6 and 8 bubbles; any other level, including 0 from a missing saved
 	/// "Level", gives 10.
 	/// </summary>
 	private static int getNumberOfBubbles(int level){
		int bubbles = 0;

		switch (level) {
		case 1:
			bubbles = 4;
			break;
		case 2:
			bubbles = 6;
			break;
		case 3:
			bubbles = 8;
			break;
		default:
			bubbles = 10;
			break;
		}

		return bubbles;
	}

	/// <summary>
	/// Returns false if any "deselected" bubble sits exactly on the target, or if the target's x or
	/// y lies within one unit of that bubble's truncated coordinate. A bubble at (3.7, 5.2)
	/// therefore blocks any target with x between 2 and 4, whatever its y.
	/// </summary>
	public static bool checkIfPosEmpty(Vector3 targetPos){
		GameObject[] coins = GameObject.FindGameObjectsWithTag ("deselected");
		int posX, posY;
		foreach (GameObject coin in coins) {
			posX = (int)coin.transform.position.x;
			posY = (int)coin.transform.position.y;
			if(coin.transform.position == targetPos) {
				return false;
			}
			else if (posX-1 < targetPos.x && targetPos.x < posX + 1){
				return false;
			}
			else if(posY-1 < targetPos.y && targetPos.y < posY + 1) {
				return false;
			}
		}		
		return true;
	}

	/// <summary>
	/// Copies the loaded values, then draws values without replacement and sums them into Total
	/// while building the hint text.
	/// </summary>
	public static void calulateTotal(){
		int index = 0;
		
		if(loadNumbersArrayList.Count == 0){//prevents crash
			Total = 0;
		} else {
			int loops;
			
			if(loadNumbersArrayList.Count > 1){
				// The integer Range excludes its maximum, so 4 bubbles give 2 or 3 draws; with
				// exactly 2 bubbles Range(2,2) returns 2.
				loops = UnityEngine.Random.Range(2,loadNumbersArrayList.Count);//minmum two bubbles must be there for the bubble rain
			} else {
				loops = 1;
			}

			Total = 0;
			addNumbersArrayList.Clear();
			loadNumbersArrayListCopy.Clear();

			for(int iterate = 0; iterate < loadNumbersArrayList.Count; iterate++){
				loadNumbersArrayListCopy.Add(loadNumbersArrayList[iterate]);
			}

			tipNumbersToAdd = string.Empty;
			for(int iterate = 0;iterate < loops;iterate++){
				// Draws 3, 5, 2 produce the hint "3, 5 and 2" and a Total of 10.
				index = Random.Range(0,loadNumbersArrayListCopy.Count);				
				addNumbersArrayList.Add(loadNumbersArrayListCopy[index]);
				if(iterate == 0) {
					tipNumbersToAdd += loadNumbersArrayListCopy[index];
				}
				else if(iterate == loops-1){
					if (lang == 0) {
						tipNumbersToAdd += " and " + loadNumbersArrayListCopy[index];
					}
					if (lang == 1) {
						tipNumbersToAdd += " iy " + loadNumbersArrayListCopy[index];
					}
				}else{
					if (lang == 0) {
						tipNumbersToAdd += ", " + loadNumbersArrayListCopy[index];
					}
					if (lang == 1) {
						tipNumbersToAdd += "\" " + loadNumbersArrayListCopy[index];
					}
				}
				// Removing by value drops the first equal element; with duplicates that may not be
				// the drawn index, but the value removed is the same, so the sum is unaffected.
				loadNumbersArrayListCopy.Remove(loadNumbersArrayListCopy[index]);
			}

			for(int iterate = 0;iterate < addNumbersArrayList.Count;iterate++){
				// Elements are boxed ints, so each is unboxed back to int.
				Total += (int)addNumbersArrayList[iterate];
			}
		}

	}

	/// <summary>
	/// Clears the per-wave latches so the next wave recomputes Total; initailLevel stays false
	/// after the first call.
	/// </summary>
	private static void resetVariables(){
		arrayListTaken = false;
		numbersLoaded = false;
		sumCalc = false;
		destroyBubbles = false;
		checkReset = false;
		destroyDone = false;
		initailLevel = false;
	}
	
	/// <summary>
	/// Sums the player's picks and compares them with Total. With Total 9, picks of 4 and 5 match,
	/// while 4 and 7 give 11 and trigger a restore. A smaller sum does nothing and waits for more
	/// picks.
	/// </summary>
	public static void checkTotal(){
		userTotal = 0;
		checkReset = false;
		destroyDone = false;

		for(int i = 0;i < selectedNumbersArrayList.Count; i++){//compute selected total
			userTotal += (int)selectedNumbersArrayList[i];
		}

		if(userTotal == Total){//if match
			for(int i = 0;i < selectedNumbersArrayList.Count; i++){

				// Remove by value takes out one matching element per pick, so two selected 3s
				// remove two 3s.
				loadNumbersArrayList.Remove(selectedNumbersArrayList[i]);
			}
			// A new Total is drawn only while bubbles remain; an empty list is handled by
			// checkAndStartNewLevelIfPossible.
			destroyBubbles = true;//start coroutine to play a sound a destory
			selectedNumbersArrayList.Clear();//empty selected list-does not clear the loadnumberarraylist updated above
			if(loadNumbersArrayList.Count != 0)
				calulateTotal();
		}else if(userTotal > Total){
			restoreBubblesValues = true;//restoration done on the sprites
			// Every BubbleController restores its own value; the selection is cleared only once
			// bubbleValuesRestored has been raised.
			BubbleController[] coins = FindObjectsOfType(typeof(BubbleController)) as BubbleController[];
			foreach(BubbleController coin in coins){
				coin.restoreBubbleValue();
			}
			if(bubbleValuesRestored){
				bubbleValuesRestored = false;
				selectedNumbersArrayList.Clear();//clear this to not to affect calulation below
				checkReset = true;
				calulateTotal();
			}
		}
	}

	/// <summary>
	/// Reloads the saved scene by name: index 3 loads "Scene03", and index 9 goes to "GrandFinal".
	/// SceneManager.LoadScene completes in a later frame, so clearAllData still runs here.
	/// </summary>
	public void LoadScene (){
		if (PlayerPrefs.GetInt ("Scene") == 9) {
			SceneManager.LoadScene ("GrandFinal");
		} else {
			PlayerPrefs.SetInt("Loaded",0);
			SceneManager.LoadScene ("Scene0" + PlayerPrefs.GetInt ("Scene"));
		}
		clearAllData ();
	}

	/// <summary>
	/// Moves to the next numbered scene with full lives and level 1; a saved scene 4 loads
	/// "Scene05".
	/// </summary>
	public void NextScene (){
		levelChangePanel.SetActive (false);
		if (PlayerPrefs.GetInt ("Scene") == 9) {
			SceneManager.LoadScene ("GrandFinal");
		} else {
			PlayerPrefs.SetInt ("Lives", 3);//resetting to default 3, if level has been cleared success fully
			PlayerPrefs.SetInt ("Level", 1);
			SceneManager.LoadScene ("Scene0" + (PlayerPrefs.GetInt ("Scene") + 1));	
		}
		clearAllData ();
	}

	/// <summary>
	/// Resumes first so time scale and bubble layers are restored before leaving. The writes after
	/// LoadScene reset ClickCount and replace the level saveGame just stored with 1.
	/// </summary>
	public void exitGame (){
		resumeGame();
		saveGame ();
		resetVariables ();
		clearAllData ();
		destroyPreExistingObjects ();
		SceneManager.LoadScene ("MainMenu");

		PlayerPrefs.SetInt ("ClickCount",0);
		PlayerPrefs.SetInt ("Level", 1);
	}

	/// <summary>
	/// Ignored at game over or while already paused; otherwise hides the bubbles by moving them to
	/// the "IngoreByCamera" layer and stops time with timeScale 0.
	/// </summary>
	public void pauseGame(){
		if(!gameOver && !pausePanelActive){
			pausePanel.SetActive(true);
			pausePanelActive = true;
			if (lang == 0) {
				txtPauseScreen.font = Resources.Load<Font>("Fonts/Technology");
				txtPauseScreen.text = "GAME PAUSED";
				btnTxtResume.font = Resources.Load<Font>("Fonts/Technology");
				btnTxtResume.text = "RESUME";
				btnTxtExitViaPause.font = Resources.Load<Font>("Fonts/Technology");
				btnTxtExitViaPause.text = "MAIN MENU";	
			}
			if (lang == 1) {
				txtPauseScreen.font = Resources.Load<Font>("Fonts/FM-Malithi");
				txtPauseScreen.text = "fudfyd;la kj;suqæ";
				btnTxtResume.font = Resources.Load<Font>("Fonts/FM-Malithi");
				btnTxtResume.text = "È.gu huq";
				btnTxtExitViaPause.font = Resources.Load<Font>("Fonts/FM-Malithi");
				btnTxtExitViaPause.text = "m%Odk fukqj";
			}
			paused = !paused;
			if (paused) {
				changeLayer ();
				Time.timeScale = 0;
			}
		}
	}

	/// <summary>
	/// Toggles paused; only when that leaves it false are the layers restored to "UI" and time
	/// restarted.
	/// </summary>
	public void resumeGame(){
		pausePanelActive = false;
		pausePanel.SetActive(false);
		paused = !paused;
		if (!paused) {
			changeLayer ();
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Flips the sound setting between 1 and 0 and updates the icon and the saved "Sound" key; any
	/// other value is left as is.
	/// </summary>
	public void changeSoundStatus() {
		if (soundCurrentStatus == 1) {
			soundCurrentStatus = 0;
			soundControlButton.image.sprite = soundDeactivatedImage;
			PlayerPrefs.SetInt ("Sound", 0);
		} else if (soundCurrentStatus == 0) {
			soundCurrentStatus = 1;
			soundControlButton.image.sprite = soundActivatedImage;
			PlayerPrefs.SetInt ("Sound", 1);
		}
	}

	private void changeSoundIcons(){
		if (soundCurrentStatus == 0) {
			soundControlButton.image.sprite = soundDeactivatedImage;
		} else if (soundCurrentStatus == 1) {
			soundControlButton.image.sprite = soundActivatedImage;
		}
	}

	public void loadMainMenu() {
		saveGame ();
		PlayerPrefs.SetInt("Loaded",0);
		clearAllData ();
		destroyPreExistingObjects ();
		SceneManager.LoadScene ("MainMenu");
	}

	public void loadTutorial() {
		// Saves what to resume after the tutorial: this scene, the score from scene start and full
		// lives.
		PlayerPrefs.SetInt("Scene",currentSceneIndex);//this scene index is what to load after the tutorial
		PlayerPrefs.SetInt("Score",(int)preStartTotalScore);//to maintain the score
		PlayerPrefs.SetInt("Lives",3);//reset the lives
		PlayerPrefs.SetInt("Level",currentLevel);//to maintain the level, if the user exits in between
		resetVariables ();
		clearAllData ();
		destroyPreExistingObjects ();
		SceneManager.LoadScene ("TutorialPages");
	}

	public void loadMainMenuViaLevelChangeWindow() {
		SceneManager.LoadScene ("MainMenu");
	}

	/// <summary>
	/// Removes selected and deselected bubbles and explosion effects by tag.
	/// </summary>
	public void destroyPreExistingObjects() {
		GameObject[] coins = GameObject.FindGameObjectsWithTag ("selected");
		for (int i = 0; i < coins.Length; i++) {
			Destroy (coins [i]);
		}

		//this destroys the floating bubbles on the screen
		coins = GameObject.FindGameObjectsWithTag ("deselected");
		for (int i = 0; i < coins.Length; i++) {
			Destroy (coins [i]);
		}

		//this destroys any effect that is being played on the screen
		coins = GameObject.FindGameObjectsWithTag ("Explosion");// to kill the main camera clone that is attached to particles
		for (int i = 0; i < coins.Length; i++) {
			Destroy (coins [i]);
		}
	}

	/// <summary>
	/// The lists are static and outlive scene loads, so they are emptied before leaving.
	/// </summary>
	public void clearAllData() {
		loadNumbersArrayList.Clear ();
		addNumbersArrayList.Clear ();
		selectedNumbersArrayList.Clear ();
		loadNumbersArrayListCopy.Clear ();
	}

	/// <summary>
	/// Puts every bubble on the "IngoreByCamera" layer while paused and on "UI" otherwise.
	/// </summary>
	public static void changeLayer() {
		GameObject[] coins;
		string layerName = string.Empty;

		if (paused) {
			layerName = "IngoreByCamera";
		} else {
			layerName = "UI";
		}

		coins = GameObject.FindGameObjectsWithTag ("deselected");
		for (int i = 0; i < coins.Length; i++) {
			coins [i].layer = LayerMask.NameToLayer(layerName);
		}
		
		coins = GameObject.FindGameObjectsWithTag ("selected");
		for (int i = 0; i < coins.Length; i++) {
			coins [i].layer = LayerMask.NameToLayer(layerName);
		}
	}

	/// <summary>
	/// Uses the same paused-to-layer mapping as changeLayer; called at game over.
	/// </summary>
	public static void revertLayerChanges() {
		GameObject[] coins;
		string layerName = string.Empty;

		if (paused) {
			layerName = "IngoreByCamera";
		} else {
			layerName = "UI";
		}

		coins = GameObject.FindGameObjectsWithTag ("deselected");
		for (int i = 0; i < coins.Length; i++) {
			coins [i].layer = LayerMask.NameToLayer(layerName);
		}
		
		coins = GameObject.FindGameObjectsWithTag ("selected");
		for (int i = 0; i < coins.Length; i++) {
			coins [i].layer = LayerMask.NameToLayer(layerName);
		}

	}

	private static void resetProgressStars(){
		// Hides stars 1 through 10.
		for (int i = 1; i <= 10; i++) {
			setProgressStar(i,false);//to reset the star
		}
	}

	private static void setProgressStar(int starId,bool active){
		// A star not found at this path is skipped.
		GameObject barObject = GameObject.Find ("CommonItems/ProgressStars/bright-star" + starId);
		if (barObject != null) {
			barObject.SetActive(active);
		}
	}

	private void setProgressSlider(int round) {
		progressBar.value = round;
	}

	/// <summary>
	/// Spawns one bubble at (100, 700, 0). Colours 1 to 9 are used as given; anything else becomes
	/// a random 1 to 8, since the integer Range excludes 9. Colour 3 loads sprite
	/// "Sprites/pinball/3" and names the object "3-Bubble".
	/// </summary>
	public void ballRain(int color) {
		Debug.Log ("Bubble Rain");
		int x = 0;
		if (x < 200) {
			createdBubble = Instantiate (bubblePrefab, new Vector3 (100, 700, 0), Quaternion.identity);
			
			int id = 1;//1 = RED as default
			if (color > 9 || color < 1) {
				id = UnityEngine.Random.Range (1, 9);
			} else {
				id = color;
			}
			
			SpriteRenderer spriteRenderer = createdBubble.GetComponent<SpriteRenderer> ();
			spriteRenderer.sprite = Resources.Load<Sprite> ("Sprites/pinball/" + id);
			spriteRenderer.name = id + "-Bubble";
			
			x++;
		}
	}

	/// <summary>
	/// Lives are always saved as 3; the high score is only ever raised.
	/// </summary>
	private void saveGame (){
		PlayerPrefs.SetInt("Scene",currentSceneIndex);
		PlayerPrefs.SetInt("Score",(int)totalScore);
		PlayerPrefs.SetInt ("Lives", 3);
		PlayerPrefs.SetInt ("Level", currentLevel);

		if (totalScore > highestScore) {
			PlayerPrefs.SetInt("HighestScore",(int)totalScore);
		}
	}
}
