using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The example plays the Unity engine's part for the game: it loads the build settings' first
/// scene, runs frames of 1/30 s and takes the player's commands, one a line on standard input,
/// printing the screen after each (see README.md).
/// </summary>
static class Program
{
	const float FrameStep = 1f / 30;
	static readonly List<GameObject> items = new List<GameObject> ();

	static void Main ()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register ();
		Engine.LoadScene (0);
		Settle ();
		Show ();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words [0].StartsWith ("#")) {
				continue;
			}
			try {
				Run (words);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException) {
				Console.Error.WriteLine ("can't run '" + line + "': " + e.Message);
			}
			if (!Engine.QuitRequested) {
				Show ();
			}
		}
	}

	static void Run (string[] words)
	{
		switch (words [0]) {
		case "press":
			Press (words [1], words.Skip (2).Select (float.Parse).ToArray ());
			if (Engine.SceneLoading) {
				Settle ();
			}
			break;
		case "tap":
			Engine.Send (items [int.Parse (words [1]) - 1], "OnMouseDown");
			Settle ();
			break;
		case "hit":
			Engine.Collide (items [int.Parse (words [1]) - 1], items [int.Parse (words [2]) - 1]);
			Settle ();
			break;
		case "wait":
			for (int frames = (int)Math.Round (float.Parse (words [1]) / FrameStep); frames > 0; frames--) {
				Engine.Frame (FrameStep);
			}
			break;
		default:
			Console.Error.WriteLine ("unknown command: " + words [0]);
			break;
		}
	}

	/// <summary>
	/// A button: calls the public method on the first script of the scene that has it, a disabled
	/// one too, with an int, or with a position for two or three numbers. A value it gives back is
	/// printed.
	/// </summary>
	static void Press (string methodName, float[] numbers)
	{
		foreach (MonoBehaviour script in Engine.Objects.SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToList ()) {
			MethodInfo method = script.GetType ().GetMethods (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == Math.Min (numbers.Length, 1));
			if (method == null) {
				continue;
			}
			object[] args = numbers.Length == 0 ? null
				: numbers.Length == 1 ? new object[] { (int)numbers [0] }
				: new object[] { new Vector3 (numbers [0], numbers [1], numbers.Length > 2 ? numbers [2] : 0) };
			try {
				object result = method.Invoke (script, args);
				if (method.ReturnType != typeof(void)) {
					Engine.Output.Add (methodName + " " + result);
				}
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
			return;
		}
		Console.Error.WriteLine ("no button calls " + methodName + " here");
	}

	/// <summary>
	/// Runs frames until two in a row end with no scene waiting to load and no script waiting for
	/// its Start, so that the screen shows the effect of a tap, a hit or a new scene.
	/// </summary>
	static void Settle ()
	{
		for (int frames = 0, quiet = 0; frames < 20 && quiet < 2; frames++) {
			Engine.Frame (FrameStep);
			quiet = Engine.Pending ? 0 : quiet + 1;
		}
	}

	/// <summary>
	/// The screen: the scene's name, a numbered item for each active object that shows something,
	/// the lines logged and the sounds played since the last screen, and a blank line.
	/// </summary>
	static void Show ()
	{
		Console.WriteLine (SceneManager.GetActiveScene ().name);
		items.Clear ();
		foreach (GameObject shown in Engine.Objects.Where (g => g.activeInHierarchy)) {
			string item = Describe (shown);
			if (item != null) {
				items.Add (shown);
				Console.WriteLine (items.Count + " " + item);
			}
		}
		Engine.Output.ForEach (Console.WriteLine);
		Engine.Output.Clear ();
		Console.WriteLine ();
	}

	static string Describe (GameObject shown)
	{
		Text text = shown.GetComponent<Text> ();
		if (text != null && text.enabled) {
			return "text " + shown.name + " \"" + text.text.Replace ("\n", "\\n") + "\" " + (text.font == null ? "-" : text.font.name);
		}
		SpriteRenderer renderer = shown.GetComponent<SpriteRenderer> ();
		Image image = shown.GetComponent<Image> ();
		Sprite sprite = renderer != null ? renderer.sprite : image != null && image.enabled ? image.sprite : null;
		if (sprite != null) {
			Vector3 at = shown.transform.position;
			Rigidbody2D body = shown.GetComponent<Rigidbody2D> ();
			return "sprite " + shown.name + " " + sprite.name + " at " + at.x.ToString ("0.##") + "," + at.y.ToString ("0.##")
				+ " tag " + shown.tag + " layer " + LayerMask.LayerToName (shown.layer) + (body == null ? "" : " gravity " + body.gravityScale);
		}
		Slider slider = shown.GetComponent<Slider> ();
		if (slider != null) {
			return "slider " + shown.name + " " + slider.value;
		}
		ParticleSystem particles = shown.GetComponent<ParticleSystem> ();
		if (particles != null) {
			Color c = particles.startColor;
			return "burst " + shown.name + " " + Math.Round (c.r * 255) + "," + Math.Round (c.g * 255) + "," + Math.Round (c.b * 255);
		}
		return null;
	}
}
