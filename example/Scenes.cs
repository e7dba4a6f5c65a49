/*
 * Builds each scene's objects when the engine loads that scene. Register adds the builders to the
 * build settings in a fixed order, so each scene's build index is its place in that list. Every
 * GameObject joins the active scene's list as it is constructed, so objects meant as templates for
 * Instantiate are taken back out with Engine.Prefab before a script is given them. Make, Label,
 * ImageButton and Picture create the objects and components, and each builder then sets its
 * scripts' public fields to them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build settings and each scene's builder: the objects that the scene's scripts use, with
/// their public fields wired the plainest way. Art that no script loads is a named blank sprite.
/// </summary>
static class Scenes
{
	public static void Register ()
	{
		// LanguageSelection is added first, so it is build index 0, the scene the example loads at
		// start, and the game scenes that follow are indices 1 to 9.
		Engine.BuildSettings.Add (("LanguageSelection", LanguageChoice));
		// Scene01 to Scene09 share one builder, and since i stays below 10 the fixed "0" keeps
		// every name two digits.
		for (int i = 1; i <= 9; i++) {
			Engine.BuildSettings.Add (("Scene0" + i, GameScene));
		}
		Engine.BuildSettings.Add (("MainMenu", MainMenu));
		Engine.BuildSettings.Add (("Credits", Credits));
		Engine.BuildSettings.Add (("TutorialPages", TutorialPages));
		Engine.BuildSettings.Add (("GrandFinal", GrandFinal));
	}

	/// <summary>
	/// The parent is recorded only as the transform's parent. An inactive object, or one under an
	/// inactive parent, gets no Awake, Start or Update and is left off the screen until it is
	/// activated.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject made = new GameObject (name);
		made.transform.parent = parent == null ? null : parent.transform;
		made.SetActive (active);
		return made;
	}

	/// <summary>
	/// Each label gets its own GameObject, so an enabled, active label is listed on screen as text
	/// under that name, even when its text is empty.
	/// </summary>
	static Text Label (string name, string text = "", GameObject parent = null)
	{
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	/// <summary>
	/// With no sprite on its Image, a button is neither text nor sprite, so the screen leaves it
	/// out until a sprite is set.
	/// </summary>
	static Button ImageButton (string name)
	{
		GameObject made = Make (name);
		Button button = made.AddComponent<Button> ();
		button.image = made.AddComponent<Image> ();
		return button;
	}

	/// <summary>
	/// A null art leaves the renderer without a sprite, so the object stays off the screen until
	/// one is given.
	/// </summary>
	static SpriteRenderer Picture (GameObject made, string art)
	{
		SpriteRenderer renderer = made.AddComponent<SpriteRenderer> ();
		renderer.sprite = art == null ? null : new Sprite { name = art };
		return renderer;
	}

	static void LanguageChoice ()
	{
		Make ("LanguageSelection").AddComponent<LanguageSelection> ();
		Label ("English", "English");
		Label ("Sinhala", "Sinhala");
	}

	static void MainMenu ()
	{
		MainMenuScript menu = Make ("MainMenu").AddComponent<MainMenuScript> ();
		menu.btnNewGame = ImageButton ("NewGame");
		menu.btnLoadGame = ImageButton ("LoadGame");
		menu.btnCredits = ImageButton ("Credits");
		menu.btnExit = ImageButton ("Exit");
		menu.nameTag1 = Make ("NameTag1").AddComponent<Image> ();
		menu.nameTag2 = Make ("NameTag2").AddComponent<Image> ();
		menu.nameTag3 = Make ("NameTag3").AddComponent<Image> ();
		menu.highScoreLabel = Label ("HighScoreLabel");
		menu.highScoreText = Label ("HighScore");
		menu.soundOnImage = new Sprite { name = "sound-on" };
		menu.soundOffImage = new Sprite { name = "sound-off" };
		menu.soundButton = ImageButton ("SoundButton");
		// Setting the sound-on sprite at once puts SoundButton on the first screen as a sprite
		// named sound-on.
		menu.soundButton.image.sprite = menu.soundOnImage;
	}

	static void Credits ()
	{
		CreditScript credits = Make ("Credits").AddComponent<CreditScript> ();
		credits.creditTextEN = Label ("CreditTextEN", "Credits");
		credits.creditTextSI = Label ("CreditTextSI", "Credits (Sinhala)");
		credits.nameTag = Label ("NameTag", "Developer");
		credits.txtBtnMainMenu = Label ("MainMenuButton", "MAIN MENU");
	}

	static void TutorialPages ()
	{
		Make ("Tutorial").AddComponent<AnimationScript> ().chgTotal = Label ("TutorialLabel");
		// A disabled script gets no Awake, Start or Update and never holds Settle back as waiting
		// for Start, yet Press still finds its public methods, since Press searches disabled
		// scripts too.
		Make ("BackButton").AddComponent<MainController> ().enabled = false;
	}

	static void GrandFinal ()
	{
		// Components added after Prefab still reach the template, and a clone copies its
		// components and their public fields.
		GameObject bubble = Engine.Prefab (Make ("Bubble"));
		bubble.AddComponent<SpriteRenderer> ();
		bubble.AddComponent<Rigidbody2D> ();
		GrandFinalController final = Make ("GrandFinal").AddComponent<GrandFinalController> ();
		final.bubblePrefab = bubble;
		final.txtCongrads = Label ("Congrats");
		final.txtDidIt = Label ("DidIt");
		final.btnTxtGameOverMainMenu = Label ("MainMenuText");
		Make ("MainMenuButton").AddComponent<MainMenuScript> ().enabled = false;
	}

	/// <summary>
	/// Scene01 to Scene09: the HUD and panels, the bubble and its explosion, the floor and the
	/// moving obstacles.
	/// </summary>
	static void GameScene ()
	{
		// The two scripts share an object with an AudioSource, so a sound played there prints as
		// "sound MainObject".
		GameObject main = Make ("MainObject");
		MainController controller = main.AddComponent<MainController> ();
		GUITextHandler hud = main.AddComponent<GUITextHandler> ();
		main.AddComponent<AudioSource> ();

		// The ten stars start inactive under ProgressStars, which is under CommonItems. Each must
		// be activated on its own, and GameObject.Find reaches them by a path such as
		// ProgressStars/bright-star3.
		GameObject stars = Make ("ProgressStars", Make ("CommonItems"));
		for (int i = 1; i <= 10; i++) {
			Picture (Make ("bright-star" + i, stars, false), "bright-star");
		}

		hud.scorelLabel = Label ("Score");
		hud.totalLeftLives = Label ("Lives");
		hud.level = Label ("Level");
		hud.round = Label ("Round");
		hud.total = Label ("Target");
		controller.progressText = Label ("ProgressText");
		controller.progressTextArt = Label ("ProgressTextArt");
		controller.progressBar = Make ("ProgressBar").AddComponent<Slider> ();
		controller.soundActivatedImage = new Sprite { name = "sound-on" };
		controller.soundDeactivatedImage = new Sprite { name = "sound-off" };
		controller.soundControlButton = ImageButton ("SoundButton");

		hud.rewardPanel = Make ("RewardPanel", null, false);
		hud.rewardText = Label ("RewardText", "", hud.rewardPanel);
		// Panel and text both start switched off, so the reward shows only once the panel is
		// active and the text is enabled.
		hud.rewardText.enabled = false;
		hud.tutorialPanel = Make ("TutorialPanel", null, false);
		hud.tutorialText = Label ("TutorialText", "", hud.tutorialPanel);
		hud.levelBadge = Make ("LevelBadge", null, false);
		Picture (hud.levelBadge, "level-badge");
		hud.levelBadge.AddComponent<LevelBadgeController> ().badge = hud.levelBadge;
		hud.levelBadgeText = Label ("LevelBadgeText", "", hud.levelBadge);

		controller.pausePanel = Make ("PausePanel", null, false);
		// Each of these labels goes to both the HUD and the controller, so both scripts write to
		// one Text.
		hud.txtPauseScreen = controller.txtPauseScreen = Label ("PauseText", "GAME PAUSED", controller.pausePanel);
		hud.btnTxtResume = controller.btnTxtResume = Label ("ResumeButton", "RESUME", controller.pausePanel);
		hud.btnTxtExitViaPause = controller.btnTxtExitViaPause = Label ("PauseMainMenuButton", "MAIN MENU", controller.pausePanel);

		controller.gameOverPanel = Make ("GameOverPanel", null, false);
		hud.txtGameOverScreen = controller.txtGameOverScreen = Label ("GameOverText", "GAME OVER", controller.gameOverPanel);
		hud.btnTxtGameOverMainMenu = controller.btnTxtGameOverMainMenu = Label ("GameOverMainMenuButton", "MAIN MENU", controller.gameOverPanel);

		controller.levelChangePanel = Make ("LevelChangePanel", null, false);
		hud.txtLevelChangeScreen = Label ("LevelChangeText", "LEVEL CLEARED", controller.levelChangePanel);
		controller.levelChangeScoreText = Label ("LevelChangeScore", "", controller.levelChangePanel);
		controller.heartRating = Make ("HeartRating", controller.levelChangePanel);
		// HeartRating has a renderer but no sprite, so it is not listed until a script sets one.
		Picture (controller.heartRating, null);
		hud.btnTxtLevelChangeMainMenu = Label ("LevelChangeMainMenuButton", "MAIN MENU", controller.levelChangePanel);
		hud.btnTxtNextLevel = Label ("NextLevelButton", "NEXT LEVEL", controller.levelChangePanel);

		controller.barrelEnd = Make ("BarrelEnd").transform;
		// The engine's gravity step uses the first active object named exactly Floor. Floor stays
		// at y 0, so a falling body stops at y 0 and collides with it.
		GameObject floor = Make ("Floor");
		floor.AddComponent<AudioSource> ();
		// Taking Skull out of the scene keeps it off the screen and out of GameObject.Find, which
		// searches only the scene.
		GameObject skull = Engine.Prefab (Make ("Skull"));
		Picture (skull, "skull");
		floor.AddComponent<FloorDetector> ().skull = skull;
		Obstacle ("Platform", 250).AddComponent<MovingPlatform> ();
		Obstacle ("FastPlatform", 350).AddComponent<MovingPlatformFast> ();

		GameObject explosion = Engine.Prefab (Make ("Explosion"));
		explosion.tag = "Explosion";
		ParticleSystem particles = explosion.AddComponent<ParticleSystem> ();
		explosion.AddComponent<AudioSource> ();
		// If the template's ParticleSystem, given to the bubble, is passed to Instantiate, the
		// whole Explosion object is cloned and the clone's ParticleSystem comes back.
		explosion.AddComponent<ParticleController> ();

		GameObject bubble = Engine.Prefab (Make ("Bubble"));
		bubble.tag = "deselected";
		// NameToLayer maps UI to 5, and the screen prints it back as layer UI.
		bubble.layer = LayerMask.NameToLayer ("UI");
		// Bubbles have no sprite until a script gives them one. Their Rigidbody2D has a gravity
		// scale of 1, so they fall until they reach Floor.
		bubble.AddComponent<SpriteRenderer> ();
		bubble.AddComponent<Rigidbody2D> ();
		bubble.AddComponent<AudioSource> ();
		bubble.AddComponent<BubbleController> ().explosion = particles;
		controller.bubblePrefab = bubble;
	}

	/// <summary>
	/// All obstacles start at x 400 with the tag obstacle and a sprite named platform, so the
	/// screen tells them apart only by object name.
	/// </summary>
	static GameObject Obstacle (string name, float height)
	{
		GameObject obstacle = Make (name);
		obstacle.tag = "obstacle";
		obstacle.transform.position = new Vector3 (400, height, 0);
		Picture (obstacle, "platform");
		return obstacle;
	}
}
