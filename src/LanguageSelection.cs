/*
 * Button handlers store the chosen language in a static field that later scenes read, then load
 * the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageSelection : MonoBehaviour {

	public static int lang = 0;

	public void playInEnglish()
	{
		lang = 0;
		Application.LoadLevel("MainMenu");
	}

	public void playInSinhala()
	{
		lang = 1;
		Application.LoadLevel("MainMenu");
	}
}
