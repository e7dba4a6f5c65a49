// Stand-in for the Unity engine: Resources, PlayerPrefs, Random, Time, Debug and Application.
// Resources are the placeholder files under Resources/ beside the program; PlayerPrefs last for
// the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();
		private static string[] files;

		private static string Root { get { return Path.Combine (AppContext.BaseDirectory, "Resources"); } }

		/// <summary>
		/// The asset named after the file under Resources/ whose path without extension is path, or
		/// null.
		/// </summary>
		public static T Load<T> (string path) where T : Object
		{
			if (files == null) {
				files = Directory.Exists (Root) ? Directory.GetFiles (Root, "*", SearchOption.AllDirectories) : new string[0];
			}
			string file = files.FirstOrDefault (f => AssetPath (f) == path);
			return file == null ? null : Asset<T> (file);
		}

		public static T[] LoadAll<T> (string folder) where T : Object
		{
			string directory = Path.Combine (Root, folder);
			if (!Directory.Exists (directory)) {
				return new T[0];
			}
			return Directory.GetFiles (directory).OrderBy (f => Path.GetFileName (f), StringComparer.Ordinal)
				.Select (Asset<T>).ToArray ();
		}

		private static string AssetPath (string file)
		{
			string relative = Path.GetRelativePath (Root, file).Replace ('\\', '/');
			return relative.Substring (0, relative.Length - Path.GetExtension (relative).Length);
		}

		private static T Asset<T> (string file) where T : Object
		{
			string key = typeof(T).Name + ":" + AssetPath (file);
			Object asset;
			if (!loaded.TryGetValue (key, out asset)) {
				asset = (Object)Activator.CreateInstance (typeof(T));
				asset.name = Path.GetFileNameWithoutExtension (file);
				loaded [key] = asset;
			}
			return (T)asset;
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			return ints.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		/// <summary>
		/// min to max-1; min when the two are equal.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : random.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public static class Time
	{
		/// <summary>
		/// The frame's step times timeScale; the frame loop sets it.
		/// </summary>
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Output.Add ("log " + message);
		}

		public static void Log (object message, Object context)
		{
			Log (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	public static class Application
	{
		public static void LoadLevel (string name)
		{
			SceneManager.LoadScene (name);
		}

		public static void Quit ()
		{
			Engine.QuitRequested = true;
		}
	}
}
