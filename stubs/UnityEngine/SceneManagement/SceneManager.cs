// Stand-in for the Unity engine's UnityEngine.SceneManagement: scenes load by name from the build
// settings that the program driving the frames registers in Engine.BuildSettings.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }

		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>
		/// Takes effect at the end of the frame; an unknown name logs an error and loads nothing.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			int buildIndex = Engine.BuildSettings.FindIndex (s => s.Name == sceneName);
			if (buildIndex < 0) {
				Debug.LogError ("Scene '" + sceneName + "' is not in the build settings");
				return;
			}
			Engine.PendingScene = buildIndex;
		}

		public static Scene GetActiveScene ()
		{
			return Engine.ActiveScene;
		}
	}
}
