/*
 * Sets up the credits screen for the chosen language by switching fonts, replacing the labels for
 * Sinhala and showing one of the two credit texts. Any other language value leaves the scene's
 * defaults. Its button handlers return to the main menu and increase the saved click count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class CreditScript : MonoBehaviour
{
	public Text nameTag;
	public Text creditTextEN;
	public Text creditTextSI;
	public Text txtBtnMainMenu;
	private int lang;


	void Start ()
	{
		lang = LanguageSelection.lang;

		if (lang == 0) {
			nameTag.font = Resources.Load<Font> ("Fonts/Technology");
			txtBtnMainMenu.font = Resources.Load<Font> ("Fonts/Technology");
			creditTextEN.enabled = true;
			creditTextSI.enabled = false;
		}

		if (lang == 1) {
			nameTag.font = Resources.Load<Font> ("Fonts/FM-Malithi");
			txtBtnMainMenu.font = Resources.Load<Font> ("Fonts/FM-Malithi");
			nameTag.text = "odhl;ajh";
			txtBtnMainMenu.text = "m%Odk fukqj";
			creditTextEN.enabled = false;
			creditTextSI.enabled = true;
		}
	}

	public void loadMainMenu ()
	{
		SceneManager.LoadScene ("MainMenu");
	}

	/// <summary>
	/// Updates PlayerPrefs "ClickCount", which BubbleController reads at start to choose gravity
	/// strengths. A missing key reads as 0, so the first click stores 1.
	/// </summary>
	public void IncreaseClickCount ()
	{
		int clickCount = PlayerPrefs.GetInt ("ClickCount");
		PlayerPrefs.SetInt ("ClickCount", clickCount + 1);
	}
}
