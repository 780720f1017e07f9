/*
 * Shows the end-of-game summary dialog and acts on its dismissal. Update polls every frame while
 * the field view is on screen, and calls Enable while the state is Normal with either score
 * nonzero or the state is EndOfSeries. Enable fills every label through FillData and marks the
 * series over once a non-preseason side reaches four wins. At series end it also erases the save
 * and logs an analytics event, then animates the prompt in. ButtonPressed animates it out and then
 * offers the rate-app dialog, leaves for the intro scene, or starts the free-agent buy round for
 * the next game. The dialogDismissed flag stops Enable from refilling and reopening the prompt
 * after the player closes it.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.UI;

public class EndOfGamePromptController : MonoBehaviour {
	public GameObject gameController;
	public GameObject mainCamera;
	public GameObject scoreboard;
	public GameObject seriesScoreboard;
	public GameObject player1Deck;
	public GameObject player2Deck;
	public bool tapEnabled;
	public GameObject rateAppDlg;
	
	public GameObject endOfGamePrompt;
	public GameObject endOfGameLastGameResumeTxt;
	public GameObject endOfGameSeriesResumeTxt;
	
	public GameObject player1ScoresTeamIndicator;
	public GameObject player2ScoresTeamIndicator;
	/// <summary>
	/// FillData indexes both arrays by game number from 0 through 6, so each needs at least seven
	/// cells, in game order.
	/// </summary>
	public GameObject[] player1Scores;
	public GameObject[] player2Scores;
	
	public GameObject player1StatsTeamIndicator;
	public GameObject player2StatsTeamIndicator;
	public GameObject player1RunsPerGameTxt;
	public GameObject player2RunsPerGameTxt;
	public GameObject player1HitsPerGameTxt;
	public GameObject player2HitsPerGameTxt;
	public GameObject player1HRsPerGameTxt;
	public GameObject player2HRsPerGameTxt;
	public GameObject player1CancelledHitsPerGameTxt;
	public GameObject player2CancelledHitsPerGameTxt;
	public GameObject player1ExtraInningWinsTxt;
	public GameObject player2ExtraInningWinsTxt;
	public GameObject player1SavesTxt;
	public GameObject player2SavesTxt;

	/// <summary>
	/// Set by ButtonPressed; while it is true, Enable skips all its work, so the prompt is not
	/// rebuilt every frame after the player closes it.
	/// </summary>
	public bool dialogDismissed;
	
	public void Enable() {
		// Hide the end of game prompt while in the tutorial
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Tutorial") {
			// Update calls Enable every frame, so this guard limits the body to times when the
			// prompt is not already active in the hierarchy and has not been dismissed.
			if(endOfGamePrompt.gameObject.activeInHierarchy == false && dialogDismissed == false) {
				// Labels are filled before the state check below, so the text reflects the
				// scoreboards as they stand when the prompt opens.
				FillData();
				
				// Determine if the game is over because one player has won the series
				if(gameController.GetComponent<GameControlScript>().preseason == false && seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) == 4) {
					// Four wins ends a World Series; preseason is excluded here, so in preseason
					// the series-end block below runs only if the state was already EndOfSeries.
					gameController.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.EndOfSeries;
				}
				else if(gameController.GetComponent<GameControlScript>().preseason == false && seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2) == 4) {
					gameController.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.EndOfSeries;
				}
				// Runs for a series ended just above, or for one whose state was already
				// EndOfSeries when Update called Enable.
				if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.EndOfSeries) {
					// Clear any existing saved game since the game is over
					gameController.GetComponent<SaveRestoreGame>().EraseSave();

					// Determine if the AI won or lost
					bool aiWon = false;
					// Player 2 counts as the AI only in SoloStandard games; in any other game type
					// aiWon stays false even if player 2 took the series.
					if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard && seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2) == 4) {
						aiWon = true;
					}
					
					// Log an analytics event to record the game having ended
					AnalyticsResult analyticsResult;
					// The result is only written to the console, and a failed call does not stop
					// the prompt from opening.
					analyticsResult = Analytics.CustomEvent("GameEnd", new Dictionary<string, object>{
						{"gameType", gameController.GetComponent<GameControlScript>().gameType.ToString()},
						{"numBuyRounds", gameController.GetComponent<GameControlScript>().numBuyRounds},
						{"aiDifficulty", gameController.GetComponent<GameControlScript>().aiDifficulty.ToString()},
						{"player1GamesWon", seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1)},
						{"player2GamesWon", seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2)},
						{"AIWon", aiWon},
					});
					
					// Check for any reported problems
					if(analyticsResult != AnalyticsResult.Ok) {
						Debug.Log("Problem with Analytics call : " + analyticsResult.ToString());
					} else {
						Debug.Log ("Analytics call successful");
					}
				}
				
				// The intro animation runs as a coroutine on this component, so Enable returns
				// before it finishes; it runs whether or not the series has ended.
				StartCoroutine(endOfGamePrompt.GetComponent<UIPromptAnimations>().SpinAndGrow());
			}
		}
	}
	
	/// <summary>
	/// Hides the prompt at once, without animation and without setting dialogDismissed, so Update
	/// can show it again while its conditions still hold.
	/// </summary>
	public void Disable() {
		endOfGamePrompt.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Writes four groups of labels: the last game's result, the series standing, the per-game
	/// score grid and the per-game averages. It only reads the scoreboards and GameControlScript,
	/// so calling it again just rewrites the same text.
	/// </summary>
	public void FillData() {
		// Update end of game prompt with score summary text
		if (scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() > scoreboard.GetComponent<Scoreboard>().GetPlayer2Score()) {
			var winningDeck = player1Deck.GetComponent<DeckController>();
			// Team MLB takes the plural verb: with player 1 at 5 and player 2 at 3 this gives
			// "<team> wins 5-3.", or "<team> win 5-3." for MLB.
			if (winningDeck.team != DeckController.Teams.MLB) {
				endOfGameLastGameResumeTxt.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(winningDeck.team) + " wins " + scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() + "-" + scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() + ".";
			} else {
				endOfGameLastGameResumeTxt.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(winningDeck.team) + " win " + scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() + "-" + scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() + ".";
			}
		}
		else {
			// Also reached on a tie, so equal scores name player 2's team as the winner; the
			// winner's score still comes first, e.g. player 1 at 3 and player 2 at 5 gives 5-3.
			var winningDeck = player2Deck.GetComponent<DeckController>();
			if (winningDeck.team != DeckController.Teams.MLB) {
				endOfGameLastGameResumeTxt.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(winningDeck.team) + " wins " + scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() + "-" + scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() + ".";
			} else {
				endOfGameLastGameResumeTxt.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(winningDeck.team) + " win " + scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() + "-" + scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() + ".";
			}
		}
		
		// Update end of game prompt with series summary text
		string leaguePhrase = "World Series";
		// Preseason series are called "season" instead of "World Series" in every sentence below.
		if (gameController.GetComponent<GameControlScript>().preseason) {
			leaguePhrase = "season";
		}
		string teamDescription = string.Empty;
		DeckController seriesLeaderDeck;
		// Only a strict lead picks player 1; on a tie player 2's deck is chosen, but the tied
		// sentence below does not use it.
		if (seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) > seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2)) {
			seriesLeaderDeck = player1Deck.GetComponent<DeckController>();
			teamDescription = CardController.GetTeamDescription(seriesLeaderDeck.team);
		}
		else {
			seriesLeaderDeck = player2Deck.GetComponent<DeckController>();
			teamDescription = CardController.GetTeamDescription(seriesLeaderDeck.team);
		}
		// A series is over at two wins in preseason or four wins in any series. For example,
		// preseason at 2-1 gives "<team> has won the season 2-1."; Max and Min always put the
		// larger tally first.
		if (
			(gameController.GetComponent<GameControlScript>().preseason == true && (seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) == 2 || seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2) == 2)) ||
			(seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) == 4 || seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2) == 4)
		) {
			string hasVerb = " has won the ";
			if (seriesLeaderDeck.team == DeckController.Teams.MLB) {
				hasVerb = " have won the ";
			}
			endOfGameSeriesResumeTxt.GetComponentInChildren<Text>().text = teamDescription + hasVerb + leaguePhrase + " " + System.Math.Max(seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1), seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2)) + "-" + Mathf.Min(seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1), seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2)) + ".";
		}
		else if (seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) != seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2) && ((gameController.GetComponent<GameControlScript>().preseason == true && seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) + seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2) < 3) || gameController.GetComponent<GameControlScript>().preseason == false)) {
			// Reached for an unequal tally in a World Series, or in preseason only while fewer
			// than three games are done; e.g. a World Series at 2-3 gives "<player 2 team> leads
			// the World Series 3-2."
			string leadVerb = " leads the ";
			if (seriesLeaderDeck.team == DeckController.Teams.MLB) {
				leadVerb = " lead the ";
			}
			endOfGameSeriesResumeTxt.GetComponentInChildren<Text>().text = teamDescription + leadVerb + leaguePhrase + " " + System.Math.Max(seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1), seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2)) + "-" + Mathf.Min(seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1), seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2)) + ".";
		}
		else {
			// Any other case, including an equal tally, uses this sentence, which prints player
			// 1's wins first.
			endOfGameSeriesResumeTxt.GetComponentInChildren<Text>().text = "The " + leaguePhrase + " is tied " + seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) + "-" + seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2) + ".";
		}
		
		// Update end of game prompt with game summary information
		player1ScoresTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player1Deck.GetComponent<DeckController>().team);
		player2ScoresTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player2Deck.GetComponent<DeckController>().team);
		// All seven cells are cleared first so that values from an earlier fill do not linger when
		// fewer games have been played.
		for (int i = 0; i < 7; ++i) {
			player1Scores[i].GetComponentInChildren<Text>().text = string.Empty;
			player2Scores[i].GetComponentInChildren<Text>().text = string.Empty;
		}
		// Each recorded win stands for one played game, so a 3-2 series fills the first five
		// cells.
		int gamesPlayed = seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) + seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2);
		for (int i = 0; i < gamesPlayed; ++i) {
			// Preseason and World Series scores are kept in separate arrays, and only the current
			// series is shown in the grid.
			if (gameController.GetComponent<GameControlScript>().preseason) {
				player1Scores[i].GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript>().player1SeasonScores[i].ToString();
				player2Scores[i].GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript>().player2SeasonScores[i].ToString();
			}
			else {
				player1Scores[i].GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript>().player1WorldSeriesScores[i].ToString();
				player2Scores[i].GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript>().player2WorldSeriesScores[i].ToString();
			}
		}
		
		// Update end of game prompt with end of game summary statistics
		player1StatsTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player1Deck.GetComponent<DeckController>().team);
		player2StatsTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player2Deck.GetComponent<DeckController>().team);
		// Unlike the grid above, the averages span both the preseason and the World Series.
		int player1TotalRunsScored = 0;
		int player2TotalRunsScored = 0;
		int totalGamesPlayed = 0;
		// Season arrays hold three games; a score of -1 marks a slot with no game. A game counts
		// when either side has a score, and only scores other than -1 are added to the run totals.
		for (int i = 0; i < 3; ++i) {
			if (gameController.GetComponent<GameControlScript>().player1SeasonScores[i] != -1 || gameController.GetComponent<GameControlScript>().player2SeasonScores[i] != -1) {
				totalGamesPlayed++;
				if (gameController.GetComponent<GameControlScript>().player1SeasonScores[i] != -1) {
					player1TotalRunsScored += gameController.GetComponent<GameControlScript>().player1SeasonScores[i];
				}
				if (gameController.GetComponent<GameControlScript>().player2SeasonScores[i] != -1) {
					player2TotalRunsScored += gameController.GetComponent<GameControlScript>().player2SeasonScores[i];
				}
			}
		}
		// Same counting for the seven World Series slots.
		for (int i = 0; i < 7; ++i) {
			if (gameController.GetComponent<GameControlScript>().player1WorldSeriesScores[i] != -1 || gameController.GetComponent<GameControlScript>().player2WorldSeriesScores[i] != -1) {
				totalGamesPlayed++;
			}
			if (gameController.GetComponent<GameControlScript>().player1WorldSeriesScores[i] != -1) {
				player1TotalRunsScored += gameController.GetComponent<GameControlScript>().player1WorldSeriesScores[i];
			}
			if (gameController.GetComponent<GameControlScript>().player2WorldSeriesScores[i] != -1) {
				player2TotalRunsScored += gameController.GetComponent<GameControlScript>().player2WorldSeriesScores[i];
			}
		}
		// The totals are cast to float before dividing so the averages keep one decimal, e.g. 14
		// runs over 4 games gives "3.5" instead of integer 3.
		player1RunsPerGameTxt.GetComponentInChildren<Text>().text = ((float)player1TotalRunsScored/totalGamesPlayed).ToString("0.0");
		player2RunsPerGameTxt.GetComponentInChildren<Text>().text = ((float)player2TotalRunsScored/totalGamesPlayed).ToString("0.0");
		player1HitsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript>().player1Hits/totalGamesPlayed).ToString("0.0");
		player2HitsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript>().player2Hits/totalGamesPlayed).ToString("0.0");
		player1HRsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript>().player1HomeRuns/totalGamesPlayed).ToString("0.0");
		player2HRsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript>().player2HomeRuns/totalGamesPlayed).ToString("0.0");
		player1CancelledHitsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript>().player1CancelledHits/totalGamesPlayed).ToString("0.0");
		player2CancelledHitsPerGameTxt.GetComponentInChildren<Text>().text = ((float)gameController.GetComponent<GameControlScript>().player2CancelledHits/totalGamesPlayed).ToString("0.0");
		// Extra-inning wins and saves are shown as raw counts, not per-game averages.
		player1ExtraInningWinsTxt.GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript>().player1ExtraInningWins.ToString();
		player2ExtraInningWinsTxt.GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript>().player2ExtraInningWins.ToString();
		player1SavesTxt.GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript>().player1VisitorSaves.ToString();
		player2SavesTxt.GetComponentInChildren<Text>().text = gameController.GetComponent<GameControlScript>().player2VisitorSaves.ToString();
	}
	
	/// <summary>
	/// Sets dialogDismissed at once so that Update cannot reopen the prompt while it shrinks; what
	/// follows is decided in the callback passed to SpinAndShrink.
	/// </summary>
	public void ButtonPressed() {
		dialogDismissed = true;
		GameControlScript gameControlScript = gameController.GetComponent<GameControlScript>();
		StartCoroutine(endOfGamePrompt.GetComponent<UIPromptAnimations>().SpinAndShrink(() => {
			if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.EndOfSeries) {
				// PlayerPrefs keeps the number of rate-app offers across sessions, with 0 as the
				// default on first use.
				int rateAppPromptCount = PlayerPrefs.GetInt("rateAppPromptCount", 0);
				// The rate dialog is offered only after a single-player World Series that player 1
				// won 4-3, and at most three times in total; the count is saved before the dialog
				// opens so it persists even if the app closes right away.
				if(gameController.GetComponent<GameControlScript>().preseason == false && seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player1) == 4 && seriesScoreboard.GetComponent<SeriesScoreboard>().GetGamesWon(GameControlScript.Players.Player2) == 3 && gameController.gameObject.GetComponent<GameControlScript>().numPlayers == 1 && rateAppPromptCount < 3) {
					rateAppPromptCount++;
					PlayerPrefs.SetInt("rateAppPromptCount", rateAppPromptCount);
					PlayerPrefs.Save();
					rateAppDlg.gameObject.SetActive(true);
				}
				else {
					// In every other series-end case, play leaves for the intro scene.
					UnityEngine.SceneManagement.SceneManager.LoadScene("SplashIntro");
				}
			}
			else {
				// Between games a free-agent buy round starts at zero rounds done: a single-player
				// SoloStandard game allows one round and passes the visiting team, while other
				// games allow two and start with the team GetFirstRoundFreeAgentTeam returns.
				if (gameControlScript.numPlayers == 1 && gameControlScript.gameType == GameTypeButton.GameTypes.SoloStandard) {
					gameControlScript.maxBuyRounds = 1;
					gameControlScript.numBuyRounds = 0;
					gameControlScript.SetupForFreeAgentBuy(gameControlScript.visitingTeam);
				}
				else {
					gameControlScript.maxBuyRounds = 2;
					gameControlScript.numBuyRounds = 0;
					gameControlScript.SetupForFreeAgentBuy(gameControlScript.GetFirstRoundFreeAgentTeam());
				}
			}
			// Runs in every branch, including after LoadScene, so the prompt is hidden whichever
			// path was taken.
			endOfGamePrompt.SetActive(false);
		}));
	}
	
	void Awake() {
	}
	
	void Start() {
		// Reposition the end of game prompt for use on a phone device
		if (MainMenu.isTablet() == false) {
			// On phones the prompt gets a fixed size, and every child Text is set to best fit so
			// the summary labels fit the resized panel.
			endOfGamePrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(913.3f, 474.9f);
			foreach (var text in endOfGamePrompt.GetComponentsInChildren<Text>())
				text.resizeTextForBestFit = true;
		}
	}
	
	void Update() {
		// This controller exists solely to show the end of game prompt when a game or series is over
		if(mainCamera.GetComponent<CameraController>().displayShown == CameraController.Displays.Field) {
			// A Normal state with any nonzero score counts as a finished game waiting for the
			// prompt, and EndOfSeries counts as well; Enable's own guards stop repeated work on
			// later frames.
			if ((gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.Normal && (scoreboard.GetComponent<Scoreboard>().GetPlayer1Score() != 0 || scoreboard.GetComponent<Scoreboard>().GetPlayer2Score() != 0)) || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.EndOfSeries) {
		    	Enable();
			}
		}
	}
}
