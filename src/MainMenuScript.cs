/*
 * Drives the main menu: it shows the stored high score and swaps button art and labels for the
 * chosen language. It either starts a new game at "Scene01" or resumes the saved scene through
 * PlayerPrefs. The sound toggle lives in a static field that survives scene loads. It is written
 * to the "Sound" key, which MainController reads, only when a game is started or loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour {
	/// <summary>
	/// Static, so the choice persists across visits to the menu within one run.
	/// </summary>
	private static bool soundAllowed = true;
	public Button soundButton;
	public Sprite soundOffImage;
	public Sprite soundOnImage;
	public Button btnNewGame;
	public Button btnLoadGame;
	public Button btnCredits;
	public Button btnExit;
	public Image nameTag1;
	public Image nameTag2;
	public Image nameTag3;
	public Text highScoreText;
	public Text highScoreLabel;
	private int currentIndex;
	private bool paused = false;
	private int lang;

	void Awake(){
		int highScore = PlayerPrefs.GetInt("HighestScore");

		highScoreText.text = highScore.ToString();

		// A ClickCount of 0, which is also the value when the key is missing, is replaced with -1;
		// exitGame in MainController sets it back to 0.
		if (PlayerPrefs.GetInt ("ClickCount") == 0) {
			PlayerPrefs.SetInt ("ClickCount", -1);
		}
	}

	void Start () {
		lang = LanguageSelection.lang;
		soundButton.image.sprite = soundAllowed ? soundOnImage : soundOffImage;
		if (lang == 0) {
			btnNewGame.image.sprite =  Resources.Load<Sprite>("Sprites/btnNewGame-EN");
			btnLoadGame.image.sprite = Resources.Load<Sprite>("Sprites/btnLoadGame-EN");
			btnCredits.image.sprite = Resources.Load<Sprite>("Sprites/btnCredits-EN");
			btnExit.image.sprite = Resources.Load<Sprite>("Sprites/btnExit-EN");
			nameTag1.sprite = Resources.Load<Sprite>("Sprites/Name_Tag1-EN");
			nameTag2.sprite = Resources.Load<Sprite>("Sprites/Name_Tag2-EN");
			nameTag3.sprite = Resources.Load<Sprite>("Sprites/Name_Tag3-EN");
			highScoreLabel.font = Resources.Load<Font>("Fonts/Technology");
			highScoreLabel.text = "Highest Score";
		}
		if (lang == 1) {
			btnNewGame.image.sprite =  Resources.Load<Sprite>("Sprites/btnNewGame-SI");
			btnLoadGame.image.sprite = Resources.Load<Sprite>("Sprites/btnLoadGame-SI");
			btnCredits.image.sprite = Resources.Load<Sprite>("Sprites/btnCredits-SI");
			btnExit.image.sprite = Resources.Load<Sprite>("Sprites/btnExit-SI");
			nameTag1.sprite = Resources.Load<Sprite>("Sprites/Name_Tag1-SI");
			nameTag2.sprite = Resources.Load<Sprite>("Sprites/Name_Tag2-SI");
			nameTag3.sprite = Resources.Load<Sprite>("Sprites/Name_Tag3-SI");
			highScoreLabel.font = Resources.Load<Font>("Fonts/FM-Malithi");
			highScoreLabel.text = "Wmßu ,l=Kq";
		}
	}

	public void startGame(){
		// Overwrites any saved progress with a fresh start: scene 1, score 0, three lives, level
		// 1.
		PlayerPrefs.SetInt ("Scene", 1);//initialization of game from the LoadGame page
		PlayerPrefs.SetInt ("Score", 0);//initialization of game from the LoadGame page
		PlayerPrefs.SetInt ("Lives", 3);//initialization of game from the LoadGame page
		PlayerPrefs.SetInt ("Level", 1);//initialization of game from the LoadGame page	
		PlayerPrefs.SetInt ("Loaded", 0);//initialization of game from the LoadGame page	
		setSound ();
		SceneManager.LoadScene ("Scene01");
	}

	public void getSceneInfo() {
		currentIndex = PlayerPrefs.GetInt ("Scene");
		setSound ();
	}

	/// <summary>
	/// Loads "Scene0" plus the saved index, so 4 loads "Scene04", and sets Loaded to 1 to mark a
	/// resumed game.
	/// </summary>
	public void loadGame() {
		getSceneInfo ();
		PlayerPrefs.SetInt ("Loaded", 1);
		SceneManager.LoadScene ("Scene0" + currentIndex.ToString ());
	}
	   
	/// <summary>
	/// Changes only the field and icon; the saved key follows on the next setSound call.
	/// </summary>
	public void handleSound(){
		if (soundAllowed) {
			soundAllowed = false;
			soundButton.image.sprite = soundOffImage;
		} else {
			soundAllowed = true;
			soundButton.image.sprite = soundOnImage;
		}
	} 

	public void exitGameOnMainMenu(){
		Application.Quit ();		
	}
	
	public void setSound(){
		if (soundAllowed) {
			PlayerPrefs.SetInt ("Sound", 1);
		} else {
			PlayerPrefs.SetInt ("Sound", 0);
		}
	}

	public void showCredits() {
		SceneManager.LoadScene ("Credits");
	}

	public void loadMainMenu() {
		SceneManager.LoadScene ("MainMenu");
	}
}
