/*
 * Checks a single round by reading the printed screen through Player. It covers four numbered
 * bubbles whose gravity rises by round, tap selection, bursting and scoring on making the target,
 * the reset after overshooting, lost bubbles and lives, the ballRain command, bounce sounds,
 * platform movement and the checkIfPosEmpty position check.
 */
using System.Text.RegularExpressions;

/// <summary>
/// A round's bubbles and target, selecting, making the target, overshooting, losing bubbles, ball
/// rain, bounces, platforms and the free-position check.
/// </summary>
public class RoundTests
{
	/// <summary>
	/// One RGB triple per bubble value from 1 to 8, indexed by value minus one. For example, a
	/// 3-bubble bursts in "0,128,0".
	/// </summary>
	static readonly string[] Colours = { "255,0,0", "0,0,255", "0,128,0", "128,0,0", "255,69,0", "139,0,139", "255,255,0", "0,255,255" };

	[Fact]
	public void EachRoundBringsFourNumberedBubblesFallingFasterByRoundAndAMakeableTarget ()
	{
		using Player player = new Player ();
		player.StartGame ();
		for (int round = 1; round <= 9; round++) {
			Assert.Equal ("Round : " + round, player.Text ("Round"));
			Assert.Equal (4, player.Bubbles.Count);
			// Rounds 1 to 5 fall at gravity 20, rounds 6 and 7 at 40, and rounds 8 and 9 at 60.
			string gravity = round < 6 ? "20" : round < 8 ? "40" : "60";
			Assert.Equal (4, Regex.Matches (player.Screen, @"sprite (\d)-Bubble \1 at \S+ tag deselected layer UI gravity " + gravity + "\n").Count);
			Assert.InRange (player.Target, 2, player.Bubbles.Sum (b => b.Value) - 1);
			player.ClearRound ();
		}
	}

	[Fact]
	public void ATapSelectsABubbleAndASecondTapDeselectsIt ()
	{
		using Player player = new Player ();
		player.StartGame ();
		var smallest = player.Bubbles.OrderBy (b => b.Value).First ();
		player.Do ("tap " + smallest.Item);
		// A selected bubble's sprite label gains a "_selected" suffix, and the second tap restores
		// the plain label.
		Assert.Contains (smallest.Item + " sprite " + smallest.Value + "-Bubble " + smallest.Value + "_selected at ", player.Screen);
		Assert.Equal ("selected", player.Bubbles.Single (b => b.Item == smallest.Item).Tag);
		player.Do ("tap " + smallest.Item);
		Assert.Contains (smallest.Item + " sprite " + smallest.Value + "-Bubble " + smallest.Value + " at ", player.Screen);
		Assert.All (player.Bubbles, b => Assert.Equal ("deselected", b.Tag));
	}

	[Fact]
	public void MakingTheTargetBurstsEachBubbleInItsColourScoresTenEachAndTheLastAdvancesTheRound ()
	{
		using Player player = new Player ();
		player.StartGame ();
		while (player.Text ("Round") == "Round : 1") {
			// Burst lines already on the screen are counted first, so Skip keeps only the bursts
			// caused by this MakeTarget call.
			int score = player.Number ("Score"), bursts = Regex.Matches (player.Screen, " burst ").Count, left = player.Bubbles.Count;
			List<int> before = player.Bubbles.Select (b => b.Value).ToList ();
			player.MakeTarget ();
			List<string> burst = Regex.Matches (player.Screen, @" burst Explosion (\S+)").Skip (bursts).Select (m => m.Groups [1].Value).ToList ();
			// Removing the values still shown, one at a time, leaves the values that burst, and it
			// stays correct when two bubbles share a value.
			List<int> cleared = before.ToList ();
			player.Bubbles.ForEach (b => cleared.Remove (b.Value));
			// If the round goes on, the new target must come from the bubbles left. Otherwise all
			// four values count as cleared, and a star and four new bubbles appear.
			if (player.Text ("Round") == "Round : 1") {
				Assert.InRange (player.Target, 1, player.Bubbles.Sum (b => b.Value));
			} else {
				cleared = before;
				Assert.Contains ("sprite bright-star1 ", player.Screen);
				Assert.Equal (4, player.Bubbles.Count);
			}
			// Each burst bubble scores ten, so clearing a 3 and a 5 adds 20.
			Assert.Equal (score + 10 * cleared.Count, player.Number ("Score"));
			Assert.Equal (cleared.Select (v => Colours [v - 1]).OrderBy (c => c), burst.OrderBy (c => c));
			Assert.Equal (cleared.Count, Regex.Matches (player.Screen, "sound Explosion").Count);
		}
	}

	[Fact]
	public void OvershootingTheTargetRestoresEverySelectedBubble ()
	{
		using Player player = new Player ();
		player.StartGame ();
		List<int> order = null;
		// Rounds are cleared until the bubbles allow a tap order that passes the target without
		// ever equalling it.
		while ((order = Overshoot (player.Bubbles.Select (b => b.Value).ToList (), player.Target)) == null) {
			player.ClearRound ();
		}
		int score = player.Number ("Score");
		foreach (int at in order) {
			player.Do ("tap " + player.Bubbles [at].Item);
		}
		Assert.Equal (4, player.Bubbles.Count);
		Assert.All (player.Bubbles, b => Assert.Equal ("deselected", b.Tag));
		Assert.DoesNotContain ("_selected", player.Screen);
		// Overshooting scores nothing, and the next MakeTarget still works.
		Assert.Equal (score, player.Number ("Score"));
		player.MakeTarget ();
		Assert.True (player.Number ("Score") > score);
	}

	/// <summary>
	/// An order of taps whose sum passes the target without ever meeting it, or null.
	/// </summary>
	static List<int> Overshoot (List<int> values, int target, List<int> taken = null)
	{
		// taken holds the indexes tapped so far, in tap order.
		taken ??= new List<int> ();
		int sum = taken.Sum (at => values [at]);
		if (sum > target) {
			return taken;
		}
		// Only indexes that do not make the sum exactly equal to the target are tried. With values
		// 1,2,4,5 and target 3, taking index 0 gives a sum of 1. Index 1 would make 3 and is
		// skipped, and index 2 makes 5, so the result is [0,2].
		foreach (int at in Enumerable.Range (0, values.Count).Where (at => !taken.Contains (at) && sum + values [at] != target)) {
			List<int> found = Overshoot (values, target, taken.Append (at).ToList ());
			if (found != null) {
				return found;
			}
		}
		// Null means every tap order meets the target exactly at some point.
		return null;
	}

	[Theory]
	[InlineData ("playInEnglish", "GAME OVER", "Technology")]
	[InlineData ("playInSinhala", "ygk mrdohs", "FM-Malithi")]
	public void ALostBubbleCostsALifeAndTheLastLifeEndsTheGame (string language, string gameOver, string font)
	{
		using Player player = new Player ();
		player.StartGame (language);
		// Bubbles fall for 2.2 s, and the value of the last bubble listed is kept for the next
		// checks.
		player.Do ("press ballRain 3", "wait 0.1");
		int spare = player.Bubbles.Last ().Value;
		player.Do ("wait 2.2");
		Assert.Equal ("2", player.Text ("Lives"));
		// Four bubbles reach the floor, each leaving a skull at 100,0 and a Floor sound, yet only
		// one life is lost. The one bubble left becomes the new target.
		Assert.Equal (4, Regex.Matches (player.Screen, @"sprite Skull skull at 100,0 ").Count);
		Assert.Equal (4, Regex.Matches (player.Screen, "sound Floor").Count);
		Assert.Equal (spare, player.Target);
		Assert.Equal (spare, player.Bubbles.Single ().Value);
		// Half a second later that bubble is lost too, and a new round of four starts with one
		// life left.
		player.Do ("wait 0.5");
		Assert.Equal ("1", player.Text ("Lives"));
		Assert.Equal (4, player.Bubbles.Count);
		Assert.Equal (0, player.Item ("text", "GameOverText"));
		// Losing the last life shows the game-over text in the language's font and removes every
		// bubble.
		player.Do ("wait 2.5");
		Assert.Contains ("text GameOverText \"" + gameOver + "\" " + font, player.Screen);
		Assert.Empty (player.Bubbles);
	}

	[Fact]
	public void BallRainDropsABubbleOfTheGivenColourOrARandomOne ()
	{
		using Player player = new Player ();
		player.StartGame ();
		// ballRain drops a bubble at 100,700. Values 3 and 9 give those bubbles, 10 gives some
		// digit, and 0 drops four bubbles.
		Assert.Contains (" sprite 3-Bubble 3 at 100,700 tag deselected", player.Do ("press ballRain 3"));
		Assert.Contains (" sprite 9-Bubble 9 at 100,700 tag deselected", player.Do ("press ballRain 9"));
		Assert.Matches (@" sprite (\d)-Bubble \1 at 100,700 tag deselected", player.Do ("press ballRain 10"));
		Assert.Equal (4, Regex.Matches (player.Do ("press ballRain 0"), @" sprite (\d)-Bubble \1 at 100,700 ").Count);
		Assert.Contains ("log Bubble Rain", player.Screen);
	}

	[Fact]
	public void ABubblePlaysItsBounceSoundOncePerDistinctObstacle ()
	{
		using Player player = new Player ();
		player.StartGame ();
		var bubble = player.Bubbles [0];
		string sound = "sound " + bubble.Value + "-Bubble";
		Assert.Contains (sound, player.Do ("hit " + bubble.Item + " " + player.Item ("sprite", "Platform")));
		// The same platform hit twice plays the sound once. A different platform plays it again,
		// and the Score text plays nothing.
		Assert.DoesNotContain (sound, player.Do ("hit " + bubble.Item + " " + player.Item ("sprite", "Platform")));
		Assert.Contains (sound, player.Do ("hit " + bubble.Item + " " + player.Item ("sprite", "FastPlatform")));
		Assert.DoesNotContain (sound, player.Do ("hit " + bubble.Item + " " + player.Item ("text", "Score")));
	}

	[Fact]
	public void PlatformsMoveLeftTenAndFiftyUnitsASecondAndStopWhilePaused ()
	{
		using Player player = new Player ();
		player.StartGame ();
		float slow = X (player, "Platform"), fast = X (player, "FastPlatform");
		player.Do ("wait 1");
		// Positions are compared to two decimal places: the slow platform moves 10 units a second
		// and the fast one 50.
		Assert.Equal (slow - 10, X (player, "Platform"), 2);
		Assert.Equal (fast - 50, X (player, "FastPlatform"), 2);
		// While paused, a further second leaves both platforms where they were.
		player.Do ("press pauseGame", "wait 1");
		Assert.Equal (slow - 10, X (player, "Platform"), 2);
		Assert.Equal (fast - 50, X (player, "FastPlatform"), 2);
	}

	static float X (Player player, string name)
	{
		return float.Parse (Regex.Match (player.Screen, "sprite " + name + @" \S+ at ([-\d.]+),").Groups [1].Value);
	}

	[Fact]
	public void APositionIsFreeUnlessADeselectedBubbleSitsAtOrInLineWithIt ()
	{
		using Player player = new Player ();
		player.StartGame ();
		// Reads the y of a bubble that sits at x 100.
		int y = (int)float.Parse (Regex.Match (player.Screen, @"-Bubble \d at 100,([\d.]+) ").Groups [1].Value);
		// Half a unit away on one axis still counts as taken, while a full unit away on both axes
		// counts as free.
		Assert.Contains ("checkIfPosEmpty False", player.Do ("press checkIfPosEmpty 100.5 100"));
		Assert.Contains ("checkIfPosEmpty False", player.Do ("press checkIfPosEmpty 300 " + (y + 0.5f)));
		Assert.Contains ("checkIfPosEmpty True", player.Do ("press checkIfPosEmpty 101 " + (y + 1)));
	}
}
