/*
 * Fills the final scene with bubbles. Start sets localized fonts and texts. Update spawns one
 * bubble from the prefab per frame at (100, 700), giving each a random sprite from 1 to 8 and an
 * "N-Bubble" name like a gameplay bubble.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrandFinalController : MonoBehaviour {
    public GameObject bubblePrefab;
    public GameObject createdBubble;
    public Text btnTxtGameOverMainMenu;
    public Text txtCongrads;
    public Text txtDidIt;

    private int count;
    private static int lang;

	void Start () {
        lang = LanguageSelection.lang;

        if (lang == 0)
        {
            txtCongrads.font = Resources.Load<Font>("Fonts/PoetsenOne-Regular");
            txtDidIt.font = Resources.Load<Font>("Fonts/PoetsenOne-Regular");
            btnTxtGameOverMainMenu.font = Resources.Load<Font>("Fonts/Technology");
            txtCongrads.text = "CONGRATULATIONS !!!";
            txtDidIt.text = "YOU DID IT !";
            btnTxtGameOverMainMenu.text = "MAIN MENU";
        }

        if (lang == 1)
        {
            txtCongrads.font = Resources.Load<Font>("Fonts/FM-Malithi");
            txtDidIt.font = Resources.Load<Font>("Fonts/FM-Malithi");
            btnTxtGameOverMainMenu.font = Resources.Load<Font>("Fonts/FM-Malithi");
            txtCongrads.text = "iqN me;=ï æææ";
            txtDidIt.text = "Tn Èkqï æ";
            btnTxtGameOverMainMenu.text = "m%Odk fukqj";
        }
    }
	
	void Update () {
        // count caps spawning at 200 bubbles, one per frame, so spawning stops after 200 frames.
        if (count < 200)
        {
            createdBubble = Instantiate(bubblePrefab, new Vector3(100f, 700f, 0), Quaternion.identity);

            int ranNum = Random.Range(1, 9);
            SpriteRenderer spriteRenderer = createdBubble.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = Resources.Load<Sprite>("Sprites/pinball/" + ranNum.ToString());
            spriteRenderer.name = ranNum.ToString() + "-Bubble";
            count++;
        }


    }
}
