using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its prompt while the game is in any extra-inning state and hides it otherwise, checked
/// every frame.
/// </summary>
public class ExtraInningPromptController : MonoBehaviour {
	public GameObject extraInningPrompt;
	
	void Awake() {
		// Hide the extra inning prompt on its first display
		extraInningPrompt.gameObject.SetActive(false);
	}
	
	void Start() {
		// Reposition the extra inning prompt for use on a phone device
		if (MainMenu.isTablet() == false) {
			// On phones the prompt is scaled by 1.26 in width and 2.40 in height from its authored
			// size and shifted by fixed offsets, so this must run only once.
			extraInningPrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(extraInningPrompt.GetComponent<RectTransform>().rect.width * 1.26f, extraInningPrompt.GetComponent<RectTransform>().rect.height * 2.40f);
			extraInningPrompt.transform.localPosition = new Vector3(extraInningPrompt.transform.localPosition.x + 91.0f, extraInningPrompt.transform.localPosition.y - 490.0f, extraInningPrompt.transform.localPosition.z);
			extraInningPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
		}
	}
	
	void Update() {
		// Show the extra inning prompt only while extra innings are being played
		if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningStart || GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningHome || GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningVisitor || GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialExtraInningStart) {
			extraInningPrompt.gameObject.SetActive(true);
		}
		else {
			extraInningPrompt.gameObject.SetActive(false);
		}
	}
}
