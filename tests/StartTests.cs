/// <summary>
/// Choosing a language, the main menu and a new game.
/// </summary>
public class StartTests
{
	[Theory]
	[InlineData ("playInEnglish", "-EN", "Technology", "Highest Score")]
	[InlineData ("playInSinhala", "-SI", "FM-Malithi", "Wmßu ,l=Kq")]
	public void ChoosingALanguageOpensTheMenuInIt (string button, string art, string font, string label)
	{
		using Player player = new Player ();
		// A new process opens on LanguageSelection. Each language button opens the menu with
		// sprite names ending in that language's suffix and the label in that language's font.
		Assert.Equal ("LanguageSelection", player.Scene);
		player.Do ("press " + button);
		Assert.Equal ("MainMenu", player.Scene);
		foreach (string name in new[] { "btnNewGame", "btnLoadGame", "btnCredits", "btnExit", "Name_Tag1", "Name_Tag2", "Name_Tag3" }) {
			Assert.Contains (" " + name + art + " at ", player.Screen);
		}
		Assert.Contains ("text HighScoreLabel \"" + label + "\" " + font, player.Screen);
	}

	[Fact]
	public void TheMenuShowsTheHighestScoreAndAFirstLaunchStoresClickCountMinusOne ()
	{
		using Player player = new Player ();
		player.Do ("press playInEnglish");
		// A fresh process shows a high score of 0, and a new game logs clickCount -1.
		Assert.Equal ("0", player.Text ("HighScore"));
		player.Do ("press startGame");
		Assert.Contains ("log clickCount = -1", player.Screen);
		player.MakeTarget ();
		string score = player.Text ("Score").Split (' ') [1];
		// Leaving through the pause panel stores the game's score as the menu's high score.
		player.Do ("press pauseGame", "press exitGame");
		Assert.Equal ("MainMenu", player.Scene);
		Assert.Equal (score, player.Text ("HighScore"));
	}

	[Fact]
	public void ANewGameOpensScene01AtLevel1WithFourBubblesAndATarget ()
	{
		using Player player = new Player ();
		player.Do ("press playInEnglish", "press startGame", "wait 0.2");
		Assert.Equal ("Scene01", player.Scene);
		Assert.Equal ("Score 0", player.Text ("Score"));
		Assert.Equal ("3", player.Text ("Lives"));
		Assert.Equal ("Level 1", player.Text ("Level"));
		Assert.Equal ("Round : 1", player.Text ("Round"));
		Assert.Equal (4, player.Bubbles.Count);
		// A new game has four bubbles valued 1 to 8. Its target lies between 2 and one less than
		// their sum.
		Assert.All (player.Bubbles, b => Assert.InRange (b.Value, 1, 8));
		Assert.InRange (player.Target, 2, player.Bubbles.Sum (b => b.Value) - 1);
	}
}
