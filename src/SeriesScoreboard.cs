using UnityEngine;

/// <summary>
/// Counts the games of the current series, the season's in the preseason and else the World
/// Series', from the game controller's score arrays.
/// </summary>
public class SeriesScoreboard : MonoBehaviour {
	public GameObject gameController;

	public int GetGamesWon(GameControlScript.Players player) {
		GameControlScript controller = gameController.GetComponent<GameControlScript>();
		int[] player1Scores = controller.preseason ? controller.player1SeasonScores : controller.player1WorldSeriesScores;
		int[] player2Scores = controller.preseason ? controller.player2SeasonScores : controller.player2WorldSeriesScores;
		int gamesWon = 0;
		for (int i = 0; i < player1Scores.Length; ++i) {
			// -1 is a game not played
			if (player1Scores[i] == -1 || player2Scores[i] == -1) {
				continue;
			}
			if ((player == GameControlScript.Players.Player1 && player1Scores[i] > player2Scores[i]) || (player == GameControlScript.Players.Player2 && player2Scores[i] > player1Scores[i])) {
				gamesWon++;
			}
		}
		return gamesWon;
	}
}
