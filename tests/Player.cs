using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// A player at the example: starts it, types its commands and reads each screen back.
/// </summary>
sealed class Player : IDisposable
{
	readonly Process game;
	readonly StringBuilder errors = new StringBuilder ();

	public Player ()
	{
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", "exec \"" + Path.Combine (AppContext.BaseDirectory, "Example.dll") + "\"") {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			StandardOutputEncoding = Encoding.UTF8,
		};
		game = Process.Start (start);
		game.ErrorDataReceived += (sender, e) => { lock (errors) errors.AppendLine (e.Data); };
		game.BeginErrorReadLine ();
		Screen = ReadScreen ();
	}

	public string Screen { get; private set; }

	public string Errors { get { lock (errors) return errors.ToString (); } }

	public bool Ended { get { return game.WaitForExit (5000); } }

	/// <summary>
	/// Types the commands, one a line, and gives back the last screen.
	/// </summary>
	public string Do (params string[] commands)
	{
		foreach (string command in commands) {
			game.StandardInput.WriteLine (command);
			Screen = ReadScreen ();
		}
		return Screen;
	}

	string ReadScreen ()
	{
		StringBuilder screen = new StringBuilder ();
		for (string line = game.StandardOutput.ReadLine (); !string.IsNullOrEmpty (line); line = game.StandardOutput.ReadLine ()) {
			screen.AppendLine (line);
		}
		return screen.ToString ();
	}

	public string Scene { get { return Screen.Split ('\n') [0].Trim (); } }

	/// <summary>
	/// Chooses the language and starts a new game; with presses, first presses the credits' name
	/// tag that many times (the hidden counter starts at -1).
	/// </summary>
	public string StartGame (string language = "playInEnglish", int presses = 0)
	{
		Do ("press " + language);
		if (presses > 0) {
			Do ("press showCredits");
			Do (Enumerable.Repeat ("press IncreaseClickCount", presses).ToArray ());
			Do ("press loadMainMenu");
		}
		return Do ("press startGame");
	}

	/// <summary>
	/// The last number of a text item, such as the score or the level.
	/// </summary>
	public int Number (string name)
	{
		return int.Parse (Text (name).Split (' ', 'n').Last ());
	}

	/// <summary>
	/// The item number of the first item of that kind and name, or 0.
	/// </summary>
	public int Item (string kind, string name)
	{
		Match item = Regex.Match (Screen, @"^(\d+) " + kind + " " + Regex.Escape (name) + " ", RegexOptions.Multiline);
		return item.Success ? int.Parse (item.Groups [1].Value) : 0;
	}

	/// <summary>
	/// The shown text of the text item with that name, or null.
	/// </summary>
	public string Text (string name)
	{
		Match text = Regex.Match (Screen, "^\\d+ text " + Regex.Escape (name) + " \"(.*)\" ", RegexOptions.Multiline);
		return text.Success ? text.Groups [1].Value : null;
	}

	public int Target { get { return Number ("Target"); } }

	/// <summary>
	/// The bubbles on the screen, in order: item number, value and tag.
	/// </summary>
	public List<(int Item, int Value, string Tag)> Bubbles {
		get {
			return Regex.Matches (Screen, @"^(\d+) sprite (\d)-Bubble \S+ at \S+ tag (\S+)", RegexOptions.Multiline)
				.Select (m => (int.Parse (m.Groups [1].Value), int.Parse (m.Groups [2].Value), m.Groups [3].Value)).ToList ();
		}
	}

	/// <summary>
	/// Taps deselected bubbles whose numbers make the target, one at a time.
	/// </summary>
	public void MakeTarget ()
	{
		List<int> picks = Pick (Bubbles.Select ((b, at) => (b, at)).Where (x => x.b.Tag == "deselected").ToList (), Target);
		Assert.NotNull (picks);
		foreach (int at in picks) {
			Do ("tap " + Bubbles [at].Item);
		}
	}

	static List<int> Pick (List<((int Item, int Value, string Tag) b, int at)> bubbles, int target)
	{
		if (target == 0) {
			return new List<int> ();
		}
		for (int i = 0; i < bubbles.Count; i++) {
			if (bubbles [i].b.Value <= target) {
				List<int> rest = Pick (bubbles.Skip (i + 1).ToList (), target - bubbles [i].b.Value);
				if (rest != null) {
					rest.Insert (0, bubbles [i].at);
					return rest;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Makes targets until the round on the HUD changes, the level-change panel shows or the
	/// scene changes.
	/// </summary>
	public void ClearRound ()
	{
		string round = Text ("Round") + Text ("Level");
		while (Scene.StartsWith ("Scene") && Text ("Round") + Text ("Level") == round && Item ("text", "LevelChangeText") == 0) {
			MakeTarget ();
		}
	}

	/// <summary>
	/// Clears rounds until the level-change panel shows or the scene changes.
	/// </summary>
	public void ClearScene ()
	{
		string scene = Scene;
		while (Scene == scene && Item ("text", "LevelChangeText") == 0) {
			ClearRound ();
		}
	}

	public void Dispose ()
	{
		if (!game.HasExited) {
			game.StandardInput.Close ();
			if (!game.WaitForExit (5000)) {
				game.Kill ();
			}
		}
	}
}
