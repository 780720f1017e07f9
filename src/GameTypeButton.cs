using UnityEngine;

/// <summary>
/// The main menu's button that chooses the type of game.
/// </summary>
public class GameTypeButton : MonoBehaviour {
	public enum GameTypes {
		SoloStandard,
		PlayVsAI
	}
}
