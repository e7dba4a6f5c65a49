/*
 * Plays whole scenes through Player to check progress: rounds per level and scene, the
 * level-change panel's score and hearts, the HUD's timed messages, Scene01's tips, the level
 * badge, the progress text and bar, and the grand final after Scene09. Tests that play many rounds
 * start with 12 name-tag presses, which slows the bubbles to gravity 2.
 */
using System.Text.RegularExpressions;

/// <summary>
/// Levels, a cleared scene, the HUD's messages and tips, the level badge, the progress display and
/// the grand final.
/// </summary>
public class ProgressTests
{
	[Fact]
	public void Scene01EndsAfterLevel1Round9AndTheLevelChangePanelShowsTheScoreAndHearts ()
	{
		using Player player = new Player ();
		player.StartGame ();
		Assert.Equal ("Only 8 More Game(s) to Win!", player.Text ("ProgressText"));
		// ProgressTextArt has nine entries, one per scene. The entries for scenes reached read 4
		// and the rest read 3, as the same check in Scene02 shows.
		Assert.Equal ("4 3 3 3 3 3 3 3 3", player.Text ("ProgressTextArt"));
		// The wait lets a bubble fall and costs one life, so the panel later shows two hearts.
		player.Do ("wait 2.4");
		Assert.Equal ("2", player.Text ("Lives"));
		// The bar shows the current round number: 1 at the start, 2 after one round and 10 on the
		// panel after round 9.
		Assert.Contains ("slider ProgressBar 1\n", player.Screen);
		player.ClearRound ();
		Assert.Contains ("slider ProgressBar 2\n", player.Screen);
		player.ClearScene ();
		// Scene01 ends inside level 1 after round 9, and the panel keeps "Round : 9" on the HUD.
		Assert.Equal ("Round : 9", player.Text ("Round"));
		Assert.Equal ("Total Score " + player.Number ("Score"), player.Text ("LevelChangeScore"));
		Assert.Contains (" sprite HeartRating 2-lives ", player.Screen);
		Assert.Contains ("slider ProgressBar 10\n", player.Screen);
		Assert.Empty (player.Bubbles);
		int score = player.Number ("Score");
		player.Do ("press NextScene");
		Assert.Equal ("Scene02", player.Scene);
		// Score carries into Scene02, while lives reset to 3 and the level resets to 1.
		Assert.Equal (score, player.Number ("Score"));
		Assert.Equal ("3", player.Text ("Lives"));
		Assert.Equal ("Level 1", player.Text ("Level"));
		Assert.Equal ("Only 7 More Game(s) to Win!", player.Text ("ProgressText"));
		Assert.Equal ("4 4 3 3 3 3 3 3 3", player.Text ("ProgressTextArt"));
	}

	[Fact]
	public void LevelsRiseAfterRound10WithMoreBubblesTheirRewardsAndBadgesAndScene02EndsAfterLevel3Round9 ()
	{
		using Player player = new Player ();
		player.StartGame (presses: 12);
		player.ClearScene ();
		player.Do ("press NextScene");
		for (int level = 1; level <= 3; level++) {
			// Levels 1 and 2 last ten rounds each, and Scene02 ends after round 9 of level 3.
			for (int round = 1; round <= (level < 3 ? 10 : 9); round++) {
				Assert.Equal ("Level " + level + "Round : " + round, player.Text ("Level") + player.Text ("Round"));
				// Bubble count grows with the level: 4, 6 and then 8.
				Assert.Equal (2 + 2 * level, player.Bubbles.Count);
				if (round == 1) {
					// A bright star follows a cleared round, so no star is on screen at the start
					// of a level.
					Assert.DoesNotContain ("sprite bright-star", player.Screen);
				}
				if (round == 5) {
					player.Do ("wait 4.6");
				}
				if (round == 6) {
					// Each level has its own reward word, checked in round 6 after the pause taken
					// in round 5.
					Assert.Equal (new[] { "Awesome!", "Superb!", "Excellent!" } [level - 1], player.Text ("RewardText"));
				}
				if (round == 1 && level > 1) {
					Assert.Equal ("LEVEL " + level, player.Text ("LevelBadgeText"));
					// Tapping the badge removes both its sprite and its text.
					player.Do ("tap " + player.Item ("sprite", "LevelBadge"));
					Assert.Equal (0, player.Item ("sprite", "LevelBadge"));
					Assert.Null (player.Text ("LevelBadgeText"));
				}
				player.ClearRound ();
			}
		}
		Assert.Equal ("Total Score " + player.Number ("Score"), player.Text ("LevelChangeScore"));
	}

	[Theory]
	[InlineData ("playInEnglish", "Score 0", "Select Numbers to Make the Target Total", "Level 1", "Low Gravity!")]
	[InlineData ("playInSinhala", ",l=Kq 0", "b,lalh yefokak fnda, f;darkak", "uÜgu 1", "wvq .=re;ajhæ")]
	public void Scene01OpensWithTheTutorialMessageThenLevel1AndLowGravity (string language, string score, string tutorial, string level, string gravity)
	{
		using Player player = new Player ();
		player.StartGame (language, 12);
		Assert.Equal (score, player.Text ("Score"));
		Assert.Equal (level, player.Text ("Level"));
		Assert.Equal (tutorial, player.Text ("TutorialText"));
		Assert.Null (player.Text ("RewardText"));
		// The timeline from the start: the tutorial text is gone by 4.2 s and no reward text shows
		// yet. The level text appears by 4.8 s, the gravity message by 5.8 s, and nothing is left
		// by 6.8 s.
		player.Do ("wait 4.2");
		Assert.Null (player.Text ("TutorialText"));
		Assert.Null (player.Text ("RewardText"));
		player.Do ("wait 0.6");
		Assert.Equal (level, player.Text ("RewardText"));
		player.Do ("wait 1");
		Assert.Equal (gravity, player.Text ("RewardText"));
		player.Do ("wait 1");
		Assert.Null (player.Text ("RewardText"));
	}

	[Fact]
	public void TipsOnScene01SlowTheBubblesUntilAClearThenGoodLuck ()
	{
		using Player player = new Player ();
		player.StartGame (presses: 12);
		player.Do ("wait 1");
		player.ClearRound ();
		// Tips only show after a round is cleared and about 6.5 s have passed.
		player.Do ("wait 6.5");
		List<string> slowed = new List<string> ();
		// The loop is capped at 80 steps. It waits half a second whenever no tip is showing.
		for (int tries = 0; tries < 80 && player.Text ("TutorialText") != "Good Luck!"; tries++) {
			string tip = player.Text ("TutorialText");
			if (tip == null) {
				player.Do ("wait 0.5");
				continue;
			}
			Assert.StartsWith ("Tip: Select ", tip);
			Assert.EndsWith (" to make Target " + player.Target, tip);
			// Records the bubbles' gravity while each tip shows.
			slowed.Add (Regex.Match (player.Screen, "-Bubble .* gravity (\\S+)").Groups [1].Value);
			player.MakeTarget ();
			Assert.NotEqual (tip, player.Text ("TutorialText"));
		}
		Assert.Equal ("Good Luck!", player.Text ("TutorialText"));
		// Three tips come in turn, slowing gravity to 0.01, 0.2 and then 0.5. "Good Luck!"
		// follows, and gravity goes back to 2, the 12-press value.
		Assert.Equal (new[] { "0.01", "0.2", "0.5" }, slowed);
		Assert.Matches ("-Bubble .* gravity 2\n", player.Screen);
	}

	[Theory]
	[InlineData ("playInEnglish", "CONGRATULATIONS !!!", "YOU DID IT !", "PoetsenOne-Regular")]
	[InlineData ("playInSinhala", "iqN me;=ï æææ", "Tn Èkqï æ", "FM-Malithi")]
	public void ClearingScene09OpensTheGrandFinalWhereBubblesRainOneAFrame (string language, string congrats, string didIt, string font)
	{
		using Player player = new Player ();
		player.StartGame (language, 12);
		// Scenes 01 to 08 each end on the level-change panel, whose NextScene button opens the
		// next scene.
		for (int scene = 1; scene <= 8; scene++) {
			player.ClearScene ();
			player.Do ("press NextScene");
			Assert.Equal ("Scene0" + (scene + 1), player.Scene);
		}
		player.ClearScene ();
		Assert.Equal ("GrandFinal", player.Scene);
		Assert.Contains ("text Congrats \"" + congrats + "\" " + font, player.Screen);
		Assert.Contains ("text DidIt \"" + didIt + "\" " + font, player.Screen);
		// Rained bubbles print with matching sprite and label digits. Their count rises by 30 in
		// one second and is 200 after eight seconds in all.
		int rained = Regex.Matches (player.Screen, @"sprite (\d)-Bubble \1 ").Count;
		Assert.Equal (rained + 30, Regex.Matches (player.Do ("wait 1"), @"sprite (\d)-Bubble \1 ").Count);
		Assert.Equal (200, Regex.Matches (player.Do ("wait 7"), @"sprite (\d)-Bubble \1 ").Count);
	}
}
