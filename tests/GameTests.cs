using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	[Fact]
	public void FinishedGameFillsAndOpensPrompt() {
		SceneManager.LoadScene("Game");
		GameScene scene = new GameScene(GameTypeButton.GameTypes.SoloStandard);
		Engine.RunFrame();
		scene.scoreboard.GetComponent<Scoreboard>().player1Score = 5;
		scene.scoreboard.GetComponent<Scoreboard>().player2Score = 3;
		scene.control.player1WorldSeriesScores[0] = 5;
		scene.control.player2WorldSeriesScores[0] = 3;
		Engine.RunFrame();
		Assert.True(scene.endOfGamePrompt.activeSelf);
		Assert.Equal("Boston wins 5-3.", scene.endOfGame.endOfGameLastGameResumeTxt.GetComponent<Text>().text);
	}
}
