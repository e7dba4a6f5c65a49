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

	public int Target { get { return int.Parse (Text ("Target").Split ('n') [1]); } }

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
	/// Makes targets until the round on the HUD changes or the scene does.
	/// </summary>
	public void ClearRound ()
	{
		string round = Text ("Round");
		while (Scene.StartsWith ("Scene") && Text ("Round") == round && !Screen.Contains ("LevelChangeText")) {
			MakeTarget ();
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
