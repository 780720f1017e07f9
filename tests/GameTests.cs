/*
 * Checks the built scene frame by frame through its public objects. Each case starts from
 * NewScene, which loads a fresh scene, builds GameScene and runs the first frame. The case then
 * sets scores, states or counts and runs frames until the controllers respond. Finish and
 * PressButton drive the end-of-game prompt. PlayerPrefs values are static and outlive a case, so
 * the rate-app case sets its count first.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using GameStates = GameControlScript.GameStates;
using GameTypes = GameTypeButton.GameTypes;

// The stand-in holds one scene at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// The defaults match the program, a solo game on a 16:9 screen. The screen is set before
	/// building because the tests expect the prompt layout to follow it.
	/// </summary>
	static GameScene NewScene(GameTypes gameType = GameTypes.SoloStandard, string sceneName = "Game", int screenWidth = 1920, int screenHeight = 1080) {
		Screen.SetResolution(screenWidth, screenHeight, true);
		SceneManager.LoadScene(sceneName);
		GameScene scene = new GameScene(gameType);
		Engine.RunFrame();
		return scene;
	}

	/// <summary>Writes the results, home runs first, as the series' games, the last on the scoreboard, and runs a frame.</summary>
	static void Finish(GameScene scene, string results) {
		string[] games = results.Split(' ');
		for (int game = 0; game < games.Length; ++game) {
			// "5-3 2-4" stores 5 and 3 in slot 0 and 2 and 4 in slot 1, and leaves the scoreboard
			// at 2-4. An 'x' suffix would make int.Parse throw.
			string[] runs = games[game].Split('-');
			(scene.control.preseason ? scene.control.player1SeasonScores : scene.control.player1WorldSeriesScores)[game] = int.Parse(runs[0]);
			(scene.control.preseason ? scene.control.player2SeasonScores : scene.control.player2WorldSeriesScores)[game] = int.Parse(runs[1]);
			scene.scoreboard.GetComponent<Scoreboard>().player1Score = int.Parse(runs[0]);
			scene.scoreboard.GetComponent<Scoreboard>().player2Score = int.Parse(runs[1]);
		}
		Engine.RunFrame();
	}

	static void PressButton(GameScene scene) {
		scene.endOfGame.ButtonPressed();
		Engine.RunUntil(() => !scene.endOfGamePrompt.activeSelf);
	}

	static string TextOf(GameObject textObject) {
		return textObject.GetComponent<Text>().text;
	}

	[Fact]
	public void FinishedGameFillsAndOpensPrompt() {
		// Runs of 5+2+6 = 13 over 3 games give 4.3, 3+4+1 = 8 gives 2.7, and 9 hits give 3.0 a
		// game. Boston wins games 1 and 3 to lead 2-1, and the planted "8" in game 4's unplayed
		// slot must be cleared.
		GameScene scene = NewScene();
		scene.control.player1Hits = 9;
		scene.endOfGame.player1Scores[3].GetComponent<Text>().text = "8";
		Finish(scene, "5-3 2-4 6-1");
		Assert.True(scene.endOfGamePrompt.activeSelf);
		Assert.Equal("Boston wins 6-1.", TextOf(scene.endOfGame.endOfGameLastGameResumeTxt));
		Assert.Equal("Boston leads the World Series 2-1.", TextOf(scene.endOfGame.endOfGameSeriesResumeTxt));
		Assert.Equal("MLB All-Stars", TextOf(scene.endOfGame.player2ScoresTeamIndicator));
		Assert.Equal(new[] { "5", "2", "6", "" }, Array.ConvertAll(scene.endOfGame.player1Scores[..4], TextOf));
		Assert.Equal("4", TextOf(scene.endOfGame.player2Scores[1]));
		Assert.Equal("4.3", TextOf(scene.endOfGame.player1RunsPerGameTxt));
		Assert.Equal("2.7", TextOf(scene.endOfGame.player2RunsPerGameTxt));
		Assert.Equal("3.0", TextOf(scene.endOfGame.player1HitsPerGameTxt));
	}

	[Fact]
	public void ButtonStartsBuyRoundBetweenGamesAndEndsSeries() {
		GameScene scene = NewScene();
		Finish(scene, "5-3");
		PressButton(scene);
		Assert.Equal(CameraController.Displays.FreeAgent, scene.mainCamera.GetComponent<CameraController>().displayShown);
		Assert.Equal(1, scene.control.numBuyRounds);

		scene = NewScene();
		// Boston wins four of five (5-3, 6-1, 5-4, 7-2), a 4-1 series, so no rate-app dialog opens
		// and the scene becomes SplashIntro.
		Finish(scene, "5-3 2-4 6-1 5-4 7-2");
		PressButton(scene);
		Assert.Equal("SplashIntro", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ExtraInningPromptShowsOnlyInExtraInningStates() {
		GameScene scene = NewScene();
		Assert.False(scene.extraInningPrompt.activeSelf);
		// Four states contain ExtraInning, the tutorial's included; the prompt must show in those
		// and hide in the other five.
		foreach (GameStates state in Enum.GetValues<GameStates>()) {
			scene.control.gameState = state;
			Engine.RunFrame();
			Assert.Equal(state.ToString().Contains("ExtraInning"), scene.extraInningPrompt.activeSelf);
		}
	}

	[Fact]
	public void BuyDeckCardShowsHidesAndMoves() {
		GameScene scene = NewScene();
		FreeAgentBuyDeckCardController card = scene.buyDeckCard.GetComponent<FreeAgentBuyDeckCardController>();
		Material material = scene.buyDeckCard.GetComponent<Renderer>().material;
		card.cardId = 3;
		card.ShowFace();
		Assert.Equal("Face3", material.mainTexture.name);
		card.ShowOutline();
		Assert.Equal("Outline", material.mainTexture.name);
		card.ShowBack();
		Assert.Equal(("Back", FreeAgentBuyDeckCardController.DisplayType.Back, true), (material.mainTexture.name, card.display, scene.buyDeckCard.activeSelf));
		// HideCard(false) keeps the id but turns off the renderer and the object; HideCard(true)
		// also clears the id.
		card.HideCard(false);
		Assert.Equal((3, false, false), (card.cardId, scene.buyDeckCard.GetComponent<Renderer>().enabled, scene.buyDeckCard.activeSelf));
		card.HideCard(true);
		Assert.Equal(0, card.cardId);

		card.ShowBack();
		card.StartCoroutine(card.MoveTo(new Vector3(40.0f, 0.0f, -10.0f)));
		Engine.RunFrame();
		// Start and end both have y 0, so y above 0 after one frame shows the move rises first.
		Assert.True(scene.buyDeckCard.transform.position.y > 0.0f);
		Engine.RunUntil(() => scene.buyDeckCard.transform.position.x == 40.0f && scene.buyDeckCard.transform.position.y == 0.0f && scene.buyDeckCard.transform.position.z == -10.0f);
	}

	[Theory]
	[InlineData(GameTypes.SoloStandard, GameControlScript.TeamName.HomeTeam, true)]
	[InlineData(GameTypes.PlayVsAI, GameControlScript.TeamName.VisitingTeam, true)]
	[InlineData(GameTypes.PlayVsAI, GameControlScript.TeamName.HomeTeam, false)]
	public void SendToMinorsPromptCountsThenProcessesBuys(GameTypes gameType, GameControlScript.TeamName activeTeam, bool promptShown) {
		GameScene scene = NewScene(gameType);
		scene.mainCamera.GetComponent<CameraController>().displayShown = CameraController.Displays.FreeAgent;
		scene.control.activeTeam = activeTeam;
		scene.control.gameState = GameStates.FreeAgentSendToMinors2;
		scene.purchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>().cardCount = 5;
		SentToMinorsDeckController sent = scene.sentToMinorsDeck.GetComponent<SentToMinorsDeckController>();
		sent.cardCount = 3;
		Engine.RunFrame();
		// With 5 bought and 3 sent the prompt asks for 2 more. It stays hidden when the home side
		// buys in PlayVsAI.
		Assert.Equal(promptShown, scene.freeAgentSendToMinorsPrompt.activeSelf);
		if (promptShown) {
			Assert.Equal("You must send 2 player(s) to the minors.", scene.freeAgentSendToMinorsPrompt.GetComponentInChildren<Text>().text);
		}
		// Once the counts match, the next frame is expected to process the buys, putting both
		// counts back to 0 and the state to Normal.
		sent.cardCount = 5;
		Engine.RunFrame();
		Assert.Equal((0, 0, GameStates.Normal), (sent.cardCount, scene.purchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>().cardCount, scene.control.gameState));
	}

	[Fact]
	public void ReverseComparerSortsDescendingIgnoringCase() {
		string[] names = { "apple", "Cherry", "banana" };
		// Sorts descending without case as Cherry, banana, apple; Apple and aPPLE compare equal.
		Array.Sort(names, new ReverseComparer());
		Assert.Equal(new[] { "Cherry", "banana", "apple" }, names);
		Assert.Equal(0, new ReverseComparer().Compare("Apple", "aPPLE"));
	}
	[Theory]
	[InlineData(false, "2-4", "MLB All-Stars win 4-2.", "MLB All-Stars lead the World Series 1-0.")]
	[InlineData(false, "3-1 2-4 1-3 4-6 0-2", "MLB All-Stars win 2-0.", "MLB All-Stars have won the World Series 4-1.")]
	[InlineData(false, "5-3 2-4", "MLB All-Stars win 4-2.", "The World Series is tied 1-1.")]
	[InlineData(true, "5-3", "Boston wins 5-3.", "Boston leads the season 1-0.")]
	[InlineData(true, "5-3 6-1", "Boston wins 6-1.", "Boston has won the season 2-0.")]
	public void SeriesLineWording(bool preseason, string results, string lastGameLine, string seriesLine) {
		// MLB All-Stars take plural verbs and Boston singular. The winner's runs come first, so
		// 0-2 reads "win 2-0". Four World Series wins (3-1 then four losses, 4-1) or two season
		// games read as won.
		GameScene scene = NewScene();
		scene.control.preseason = preseason;
		Finish(scene, results);
		Assert.Equal(lastGameLine, TextOf(scene.endOfGame.endOfGameLastGameResumeTxt));
		Assert.Equal(seriesLine, TextOf(scene.endOfGame.endOfGameSeriesResumeTxt));
	}

	[Theory]
	[InlineData(GameTypes.SoloStandard, "5-3 2-4 6-1 5-4 7-2", "AIWon=False")]
	[InlineData(GameTypes.SoloStandard, "3-5 2-4 1-6 4-5", "AIWon=True")]
	[InlineData(GameTypes.PlayVsAI, "3-5 2-4 1-6 4-5", "AIWon=False")]
	public void FourthWorldSeriesWinEndsSeries(GameTypes gameType, string results, string aiWon) {
		// Boston's 4-1 or MLB's 4-0 ends the series. In SoloStandard an MLB win counts as the
		// AI's, in PlayVsAI it does not. The save file is written first so its deletion can be
		// checked.
		GameScene scene = NewScene(gameType);
		string savePath = Path.Combine(Application.persistentDataPath, "SavedGame.dat");
		File.WriteAllText(savePath, "saved");
		TextWriter standardOutput = Console.Out;
		StringWriter console = new StringWriter();
		Console.SetOut(console);
		Finish(scene, results);
		Console.SetOut(standardOutput);
		Assert.Equal(GameStates.EndOfSeries, scene.control.gameState);
		Assert.False(File.Exists(savePath));
		Assert.Contains("Analytics GameEnd: gameType=" + gameType, console.ToString());
		Assert.Contains(aiWon, console.ToString());
	}

	[Fact]
	public void NothingShowsInTutorial() {
		GameScene scene = NewScene(sceneName: "Tutorial");
		Finish(scene, "5-3");
		Assert.False(scene.endOfGamePrompt.activeSelf);
	}

	[Fact]
	public void DismissedPromptStaysClosedUntilNextGame() {
		GameScene scene = NewScene();
		Finish(scene, "5-3");
		PressButton(scene);
		// Back on the field with the same scores, the dismissed prompt must stay closed.
		scene.mainCamera.GetComponent<CameraController>().displayShown = CameraController.Displays.Field;
		Engine.RunFrame();
		Assert.False(scene.endOfGamePrompt.activeSelf);
		// This buy-round frame, with no cards moved, processes the only solo round, whose
		// last-round path clears dialogDismissed, so the second result reopens the prompt.
		scene.control.gameState = GameStates.FreeAgentSendToMinors1;
		scene.mainCamera.GetComponent<CameraController>().displayShown = CameraController.Displays.FreeAgent;
		Engine.RunFrame();
		Finish(scene, "5-3 2-4");
		Assert.True(scene.endOfGamePrompt.activeSelf);
	}

	[Theory]
	[InlineData(0, "1-2 3-2 1-2 3-2 1-2 3-2 9-8", true)]
	[InlineData(3, "1-2 3-2 1-2 3-2 1-2 3-2 9-8", false)]
	[InlineData(0, "3-2 3-2 1-2 3-2 3-2", false)]
	public void RateAppDialogAfterSoloFourThreeWin(int promptCount, string results, bool dialogOpened) {
		// Row 1 alternates losses and wins and ends 9-8, a 4-3 Boston win: the dialog opens at
		// count 0 but not at 3. The 4-1 row does not open it, and the scene goes to SplashIntro.
		PlayerPrefs.SetInt("rateAppPromptCount", promptCount);
		GameScene scene = NewScene();
		Finish(scene, results);
		PressButton(scene);
		Assert.Equal(dialogOpened, scene.rateAppDlg.activeSelf);
		Assert.Equal(dialogOpened ? "Game" : "SplashIntro", SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData(GameTypes.SoloStandard, "MLB:HomeTeam")]
	[InlineData(GameTypes.PlayVsAI, "Boston:VisitingTeam MLB:HomeTeam")]
	public void BuyRoundsBetweenGames(GameTypes gameType, string rounds) {
		// Solo play has one round, in which the home side buys MLB's free agents. PlayVsAI first
		// offers Boston's to the visitor, then MLB's to the home side through
		// ProcessFreeAgentBuys. Each FreeAgentSendToMinors1 frame, with no cards moved, closes a
		// round.
		GameScene scene = NewScene(gameType);
		Finish(scene, "5-3");
		PressButton(scene);
		foreach (string round in rounds.Split(' ')) {
			Assert.Equal(round, scene.control.freeAgentTeam + ":" + scene.control.activeTeam);
			Assert.Equal(CameraController.Displays.FreeAgent, scene.mainCamera.GetComponent<CameraController>().displayShown);
			scene.control.gameState = GameStates.FreeAgentSendToMinors1;
			Engine.RunFrame();
		}
		// After the last round ProcessFreeAgentBuys resets the scoreboard to 0, the state to
		// Normal and the camera to Field.
		Assert.Equal((GameStates.Normal, CameraController.Displays.Field, 0), (scene.control.gameState, scene.mainCamera.GetComponent<CameraController>().displayShown, scene.scoreboard.GetComponent<Scoreboard>().GetPlayer1Score()));
	}

	[Theory]
	[InlineData(1920, 1080, 913.3f, 630.0f, -490.0f, true)]
	[InlineData(1024, 768, 1200.0f, 500.0f, 0.0f, false)]
	public void PhoneLayoutOfPrompts(int width, int height, float endOfGameWidth, float extraInningWidth, float extraInningY, bool bestFit) {
		// 1920x1080 is 1.78 wide, a phone by isTablet's 1.5 limit. 1024x768 at 1.33 is a tablet,
		// which keeps GameScene's widths of 1200 and 500 and position 0.
		GameScene scene = NewScene(screenWidth: width, screenHeight: height);
		Assert.Equal(endOfGameWidth, scene.endOfGamePrompt.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(bestFit, scene.endOfGame.endOfGameSeriesResumeTxt.GetComponent<Text>().resizeTextForBestFit);
		Assert.Equal(extraInningWidth, scene.extraInningPrompt.GetComponent<RectTransform>().sizeDelta.x, 3);
		Assert.Equal(extraInningY, scene.extraInningPrompt.transform.localPosition.y);
		Assert.Equal(bestFit, scene.extraInningPrompt.GetComponentInChildren<Text>().resizeTextForBestFit);
	}
}
