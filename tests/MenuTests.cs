/*
 * Checks the menu and panel paths by pressing buttons through Player and reading each printed
 * screen: loading a saved game, the two sound buttons, credits in both languages, the credits
 * name-tag counter and its effect on bubble gravity, quitting, pausing, leaving a game and the
 * tutorial. Several tests first start with 12 name-tag presses and then reach Scene02 level 2
 * through PlayToScene02Level2. Each test makes its own Player and disposes it with using.
 */
using System.Text.RegularExpressions;

/// <summary>
/// Continuing a saved game, sound, credits, the hidden counter, quit, pause, leaving a game and the
/// tutorial.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Clears Scene01, opens Scene02 and clears its level 1.
	/// </summary>
	static void PlayToScene02Level2 (Player player)
	{
		// ClearScene stops when Scene01's level-change panel shows, and that panel's NextScene
		// button opens Scene02. The loop then clears rounds until the HUD's level text is no
		// longer "Level 1".
		player.ClearScene ();
		player.Do ("press NextScene");
		while (player.Text ("Level") == "Level 1") {
			player.ClearRound ();
		}
	}

	[Fact]
	public void LoadGameContinuesTheSceneScoreAndLevelSavedByTheGameOverPanel ()
	{
		using Player player = new Player ();
		// The counter starts at -1, so 12 presses leave it at 11. The counter test shows that this
		// gives gravity 2 instead of 20, so the bubbles fall slowly while many rounds are played.
		player.StartGame (presses: 12);
		PlayToScene02Level2 (player);
		int score = player.Number ("Score");
		// With no taps the bubbles fall and use up the lives. Item returns 0 until a GameOverText
		// item is printed.
		while (player.Item ("text", "GameOverText") == 0) {
			player.Do ("wait 1");
		}
		player.Do ("press loadMainMenu");
		Assert.Equal ("MainMenu", player.Scene);
		// The loaded game has the scene and score from before game over and level 2, with six
		// bubbles. That count matches 2 + 2 × level in the level test.
		player.Do ("press loadGame");
		Assert.Equal ("Scene02", player.Scene);
		Assert.Equal (score, player.Number ("Score"));
		Assert.Equal ("Level 2", player.Text ("Level"));
		Assert.Equal (6, player.Bubbles.Count);
		// MakeTarget asserts that some pick reaches the target, so this shows the loaded round can
		// still be played.
		player.MakeTarget ();
	}

	[Fact]
	public void SoundOffOnTheMenuSilencesTheGameUntilItsSoundButtonTurnsItOn ()
	{
		using Player player = new Player ();
		player.Do ("press playInEnglish");
		// Each press of handleSound flips the icon. The third press, followed by a visit to the
		// credits and back, shows that the off state lasts across scenes.
		Assert.Contains (" sprite SoundButton sound-off ", player.Do ("press handleSound"));
		Assert.Contains (" sprite SoundButton sound-on ", player.Do ("press handleSound"));
		Assert.Contains (" sprite SoundButton sound-off ", player.Do ("press handleSound", "press showCredits", "press loadMainMenu"));
		player.Do ("press startGame");
		// heard collects every screen from here on, so the later DoesNotContain covers the whole
		// muted stretch and not only the last screen.
		string heard = player.Screen;
		Assert.Contains (" sprite SoundButton sound-off ", heard);
		// A platform hit would normally play the bubble's bounce sound, and making targets bursts
		// bubbles, so both sound sources are tried while muted.
		heard += player.Do ("hit " + player.Bubbles [0].Item + " " + player.Item ("sprite", "Platform"));
		while (player.Text ("Round") != "Round : 7") {
			player.MakeTarget ();
			heard += player.Screen;
		}
		// The wait lets a bubble reach the floor, costing a life, so floor sounds are covered by
		// the muted check too.
		heard += player.Do ("wait 1.8");
		Assert.Equal ("2", player.Text ("Lives"));
		Assert.DoesNotContain ("sound ", heard);
		// In the game, changeSoundStatus turns sound back on. After it, the same bounce and a
		// burst are heard.
		Assert.Contains (" sprite SoundButton sound-on ", player.Do ("press changeSoundStatus"));
		player.Do ("hit " + player.Bubbles [0].Item + " " + player.Item ("sprite", "Platform"));
		Assert.Contains ("sound " + player.Bubbles [0].Value + "-Bubble", player.Screen);
		player.MakeTarget ();
		Assert.Contains ("sound Explosion", player.Screen);
		Assert.Contains (" sprite SoundButton sound-off ", player.Do ("press changeSoundStatus"));
	}

	[Theory]
	[InlineData ("playInEnglish", "CreditTextEN", "text NameTag \"Developer\" Technology", "text MainMenuButton \"MAIN MENU\" Technology")]
	[InlineData ("playInSinhala", "CreditTextSI", "text NameTag \"odhl;ajh\" FM-Malithi", "text MainMenuButton \"m%Odk fukqj\" FM-Malithi")]
	public void CreditsShowTheirLanguageAndLeadBackToTheMenu (string language, string credits, string nameTag, string back)
	{
		using Player player = new Player ();
		player.Do ("press " + language, "press showCredits");
		Assert.Equal ("Credits", player.Scene);
		// Exactly one CreditText item shows, and it is the one for the chosen language.
		Assert.Single (Regex.Matches (player.Screen, " text CreditText"));
		Assert.Contains (" text " + credits + " ", player.Screen);
		Assert.Contains (nameTag, player.Screen);
		Assert.Contains (back, player.Screen);
		// The first line of a screen is the scene name, which is what Player.Scene reads.
		Assert.Equal ("MainMenu", player.Do ("press loadMainMenu").Split ('\n') [0]);
	}

	/// <summary>
	/// Because the counter starts at -1, 11 presses log 10 and 21 log 20. Only 12 presses, a count
	/// of 11, give gravity 2; counts of 10 and 20 keep the usual 20.
	/// </summary>
	[Theory]
	[InlineData (11, "10", "20")]
	[InlineData (12, "11", "2")]
	[InlineData (21, "20", "20")]
	public void TheHiddenCounterCountsNameTagPressesAndElevenToNineteenSlowTheBubbles (int presses, string count, string gravity)
	{
		using Player player = new Player ();
		player.StartGame (presses: presses);
		Assert.Contains ("log clickCount = " + count + "\n", player.Screen);
		// All four round-1 bubbles carry that gravity.
		Assert.Equal (4, Regex.Matches (player.Screen, "-Bubble .* gravity " + gravity + "\n").Count);
	}

	[Fact]
	public void QuitOnTheMenuEndsTheProgram ()
	{
		using Player player = new Player ();
		player.Do ("press playInEnglish", "press exitGameOnMainMenu");
		// Ended waits up to five seconds for the process to exit.
		Assert.True (player.Ended);
	}

	[Theory]
	[InlineData ("playInEnglish", "text PauseText \"GAME PAUSED\" Technology", "text ResumeButton \"RESUME\" Technology")]
	[InlineData ("playInSinhala", "text PauseText \"fudfyd;la kj;suqæ\" FM-Malithi", "text ResumeButton \"È.gu huq\" FM-Malithi")]
	public void PauseHidesAndFreezesTheBubblesAndIgnoresTapsUntilResume (string language, string paused, string resume)
	{
		using Player player = new Player ();
		player.StartGame (language);
		player.Do ("press pauseGame");
		Assert.Contains (paused, player.Screen);
		Assert.Contains (resume, player.Screen);
		// While paused, the bubbles move to the layer printed as IngoreByCamera, and they return
		// to UI on resume.
		Assert.Equal (4, Regex.Matches (player.Screen, "-Bubble .* layer IngoreByCamera ").Count);
		string still = Bubbles (player);
		int smallest = player.Bubbles.FindIndex (b => b.Value == player.Bubbles.Min (m => m.Value));
		// A second of waiting, a tap and another second must leave every bubble's position and tag
		// unchanged, so neither time nor input reaches the bubbles while paused.
		player.Do ("wait 1", "tap " + player.Bubbles [smallest].Item, "wait 1");
		Assert.Equal (still, Bubbles (player));
		player.Do ("press resumeGame");
		Assert.Null (player.Text ("PauseText"));
		Assert.Equal (4, Regex.Matches (player.Screen, "-Bubble .* layer UI ").Count);
		// The same tap now selects the bubble, so input works again after resume.
		player.Do ("tap " + player.Bubbles [smallest].Item);
		Assert.Equal ("selected", player.Bubbles [smallest].Tag);
	}

	/// <summary>
	/// Each bubble's sprite, position and tag.
	/// </summary>
	static string Bubbles (Player player)
	{
		// Position is part of the snapshot so that any movement during the pause makes the two
		// strings differ.
		return string.Join ("\n", Regex.Matches (player.Screen, @"-Bubble \S+ at \S+ tag \S+").Select (m => m.Value));
	}

	[Fact]
	public void PausingAfterGameOverIsRefused ()
	{
		using Player player = new Player ();
		player.StartGame ();
		// Eight seconds without taps ends the game, which the next assert confirms before pausing
		// is tried.
		player.Do ("wait 8");
		Assert.NotEqual (0, player.Item ("text", "GameOverText"));
		player.Do ("press pauseGame");
		Assert.Null (player.Text ("PauseText"));
	}

	[Fact]
	public void ExitGameSavesTheScoreStoresLevel1AndResetsTheHiddenCounterThatTheMenuSetsToMinusOne ()
	{
		using Player player = new Player ();
		player.StartGame (presses: 12);
		PlayToScene02Level2 (player);
		// A target is made at level 2, so a nonzero score is saved and play has moved past level
		// 1.
		player.MakeTarget ();
		int score = player.Number ("Score");
		// Exiting from the pause panel returns to the menu, where HighScore now shows that score.
		player.Do ("press pauseGame", "press exitGame");
		Assert.Equal ("MainMenu", player.Scene);
		Assert.Equal (score, player.Number ("HighScore"));
		player.Do ("press loadGame");
		Assert.Equal ("Scene02", player.Scene);
		Assert.Equal (score, player.Number ("Score"));
		// The game loads at level 1 even though play had reached level 2.
		Assert.Equal ("Level 1", player.Text ("Level"));
		// The counter is back at -1, so gravity returns to the usual 20 instead of the slowed 2.
		Assert.Contains ("log clickCount = -1\n", player.Screen);
		Assert.Equal (4, Regex.Matches (player.Screen, "-Bubble .* gravity 20\n").Count);
	}

	[Fact]
	public void TheLevelChangePanelsMainMenuButtonOpensTheMenu ()
	{
		using Player player = new Player ();
		player.StartGame ();
		player.ClearScene ();
		// The panel's menu button opens MainMenu, read from the screen's first line.
		Assert.Equal ("MainMenu", player.Do ("press loadMainMenuViaLevelChangeWindow").Split ('\n') [0]);
	}

	[Fact]
	public void TheTutorialReturnsToTheSameSceneWithItsStartingScoreFullLivesAndANewTarget ()
	{
		using Player player = new Player ();
		player.StartGame ();
		player.ClearScene ();
		player.Do ("press NextScene");
		// This is the score Scene02 starts with. The MakeTarget calls in the loop add to the
		// score, yet each return from the tutorial must show this starting value again.
		int score = player.Number ("Score");
		HashSet<int> targets = new HashSet<int> ();
		// Six visits give the random target several chances to differ. The set must end with more
		// than one value.
		for (int visit = 0; visit < 6; visit++) {
			player.MakeTarget ();
			// Waiting 2.4 seconds costs a life, as the progress test shows, so the full three
			// lives after returning show a reset.
			player.Do ("wait 2.4", "press loadTutorial");
			Assert.Equal ("TutorialPages", player.Scene);
			Assert.Equal ("Change 8", player.Text ("TutorialLabel"));
			player.Do ("press LoadScene");
			Assert.Equal ("Scene02", player.Scene);
			Assert.Equal (score, player.Number ("Score"));
			Assert.Equal ("3", player.Text ("Lives"));
			Assert.Equal ("Level 1", player.Text ("Level"));
			targets.Add (player.Target);
		}
		Assert.True (targets.Count > 1);
	}
}
