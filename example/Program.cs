/*
 * Each result is stored as runs in the scoreboard and in the controller's World Series arrays. The
 * program then runs frames until the end-of-game prompt opens, prints it and presses its button.
 * After the game that ends the series it stops; otherwise it plays buy rounds while the free-agent
 * display is up. The local functions share scene, control, card and purchased with the top-level
 * code.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does Unity's part: sets a phone's screen, loads the game scene, builds it and runs its frames,
// while it plays the World Series games whose results are given, home side's runs first
// ("5-3"; "5-4x" went to extra innings). An optional first argument names the game type.
if (args.Length == 0) {
	Console.WriteLine("usage: dotnet run --project example -- [SoloStandard|PlayVsAI] 5-3 2-4 6-1 5-4x 7-2");
	return 1;
}
// A first argument naming a game type moves the results to index 1. Otherwise TryParse leaves
// gameType at SoloStandard and args[0] is the first result, so "5-3 2-4" plays two solo games.
int firstResult = Enum.TryParse(args[0], out GameTypeButton.GameTypes gameType) ? 1 : 0;
// 1920/1080 is about 1.78, above isTablet's 1.5 limit, so the prompts take their phone layout.
Screen.SetResolution(1920, 1080, true);
SceneManager.LoadScene("Game");
GameScene scene = new GameScene(gameType);
GameControlScript control = scene.control;
PurchasedPlayersDeckController purchased = scene.purchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>();
FreeAgentBuyDeckCardController card = scene.buyDeckCard.GetComponent<FreeAgentBuyDeckCardController>();
Engine.RunFrame();

// game also indexes the seven-slot World Series arrays, so an eighth result throws when its runs
// are stored.
for (int game = 0; firstResult + game < args.Length; ++game) {
	string result = args[firstResult + game];
	// "5-4x" trims to "5-4" and gives runs {5, 4}.
	int[] runs = result.TrimEnd('x').Split('-').Select(int.Parse).ToArray();
	Console.WriteLine("Game " + (game + 1) + " (" + gameType + "): Boston " + runs[0] + ", MLB All-Stars " + runs[1]);
	if (result.EndsWith("x")) {
		// One frame in this state lets the prompt respond; the tests expect it shown in every
		// state named ExtraInning.
		control.gameState = GameControlScript.GameStates.ExtraInningStart;
		Engine.RunFrame();
		Console.WriteLine("  Extra-inning prompt " + (scene.extraInningPrompt.activeSelf ? "shown" : "hidden"));
		// The side with more runs gets the extra-inning win; a tie counts for player 2.
		if (runs[0] > runs[1]) {
			control.player1ExtraInningWins++;
		}
		else {
			control.player2ExtraInningWins++;
		}
		control.gameState = GameControlScript.GameStates.Normal;
	}
	scene.scoreboard.GetComponent<Scoreboard>().player1Score = runs[0];
	scene.scoreboard.GetComponent<Scoreboard>().player2Score = runs[1];
	control.player1WorldSeriesScores[game] = runs[0];
	control.player2WorldSeriesScores[game] = runs[1];
	Engine.RunUntil(() => scene.endOfGamePrompt.activeSelf);
	PrintPrompt(scene.endOfGame);

	// Read before the button, which per the tests then starts a buy round or leaves the scene.
	bool seriesOver = control.gameState == GameControlScript.GameStates.EndOfSeries;
	scene.endOfGame.ButtonPressed();
	Engine.RunUntil(() => !scene.endOfGamePrompt.activeSelf);
	if (seriesOver) {
		Console.WriteLine(scene.rateAppDlg.activeSelf ? "The rate-app dialog opened." : "Scene: " + SceneManager.GetActiveScene().name);
		break;
	}
	// ProcessFreeAgentBuys turns the camera back to Field after the last round, which ends this
	// loop.
	while (scene.mainCamera.GetComponent<CameraController>().displayShown == CameraController.Displays.FreeAgent) {
		BuyRound();
	}
}
return 0;

// Buys one player and sends one down, as a player would.
void BuyRound() {
	Console.WriteLine("  Buy round " + control.numBuyRounds + ": free agents of " + CardController.GetTeamDescription(control.freeAgentTeam) + ", bought by the " + (control.activeTeam == GameControlScript.TeamName.HomeTeam ? "home" : "visiting") + " side");
	// The card starts at the buy deck. cardId is the round number, so round 1 shows Face1.
	card.transform.localPosition = new Vector3();
	card.cardId = control.numBuyRounds;
	card.ShowBack();
	card.ShowFace();
	Console.WriteLine("  Bought the card " + card.GetComponent<Renderer>().material.mainTexture.name);
	// The wait ends once MoveToPurchased has counted the card.
	card.StartCoroutine(MoveToPurchased());
	Engine.RunUntil(() => purchased.cardCount == 1);

	GameControlScript.GameStates sendToMinorsState = control.numBuyRounds == 1 ? GameControlScript.GameStates.FreeAgentSendToMinors1 : GameControlScript.GameStates.FreeAgentSendToMinors2;
	control.gameState = sendToMinorsState;
	Engine.RunFrame();
	Console.WriteLine("  " + (scene.freeAgentSendToMinorsPrompt.activeSelf ? TextOf(scene.freeAgentSendToMinorsPrompt) : "Send-to-minors prompt hidden on the AI's turn"));
	// Sending one down matches the one bought. Per the tests the buys are then processed, which
	// changes the state and ends the wait.
	scene.sentToMinorsDeck.GetComponent<SentToMinorsDeckController>().cardCount++;
	Engine.RunUntil(() => control.gameState != sendToMinorsState);
}

IEnumerator MoveToPurchased() {
	// Yielding the Coroutine holds this routine until the move has finished.
	yield return card.StartCoroutine(card.MoveTo(scene.purchasedPlayersDeck.transform.position));
	card.HideCard(true);
	purchased.cardCount++;
}

void PrintPrompt(EndOfGamePromptController prompt) {
	Console.WriteLine("  " + TextOf(prompt.endOfGameLastGameResumeTxt));
	Console.WriteLine("  " + TextOf(prompt.endOfGameSeriesResumeTxt));
	Console.WriteLine("  Scores by game");
	PrintRow(prompt.player1ScoresTeamIndicator, prompt.player1Scores);
	PrintRow(prompt.player2ScoresTeamIndicator, prompt.player2Scores);
	Console.WriteLine("  Runs, hits, home runs, cancelled hits a game; extra-inning wins; saves");
	PrintRow(prompt.player1StatsTeamIndicator, new[] { prompt.player1RunsPerGameTxt, prompt.player1HitsPerGameTxt, prompt.player1HRsPerGameTxt, prompt.player1CancelledHitsPerGameTxt, prompt.player1ExtraInningWinsTxt, prompt.player1SavesTxt });
	PrintRow(prompt.player2StatsTeamIndicator, new[] { prompt.player2RunsPerGameTxt, prompt.player2HitsPerGameTxt, prompt.player2HRsPerGameTxt, prompt.player2CancelledHitsPerGameTxt, prompt.player2ExtraInningWinsTxt, prompt.player2SavesTxt });
}

void PrintRow(GameObject team, GameObject[] cells) {
	// The team name is padded to 14 and each cell is right-aligned in 4; TrimEnd drops the blanks
	// of unplayed games.
	Console.WriteLine("    " + TextOf(team).PadRight(14) + string.Join(" ", cells.Select(cell => TextOf(cell).PadLeft(4))).TrimEnd());
}

string TextOf(GameObject textObject) {
	// Searches children too, because the send-to-minors prompt keeps its Text on a child.
	return textObject.GetComponentInChildren<Text>().text;
}
