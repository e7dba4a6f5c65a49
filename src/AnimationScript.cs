using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AnimationScript : MonoBehaviour {
	public Text chgTotal;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Overwrites the label every frame, so any other text set on chgTotal never stays visible.
		chgTotal.text = "Change 8";
	}
}
