using UnityEngine;

/// <summary>
/// The runs of each player in the current game.
/// </summary>
public class Scoreboard : MonoBehaviour {
	public int player1Score;
	public int player2Score;

	public int GetPlayer1Score() {
		return player1Score;
	}

	public int GetPlayer2Score() {
		return player2Score;
	}
}
