using UnityEngine;

/// <summary>
/// Holds the state of the game and the series, and runs the free-agent buy rounds between games.
/// Player1 is the home side and Player2 the visitor.
/// </summary>
public class GameControlScript : MonoBehaviour {
	public enum GameStates {
		Normal,
		ExtraInningStart,
		ExtraInningVisitor,
		ExtraInningHome,
		TutorialExtraInningStart,
		FreeAgentSendToMinors1,
		FreeAgentSendToMinors2,
		ProcessingFreeAgentBuys,
		EndOfSeries
	}

	public enum Players {
		Player1,
		Player2
	}

	public enum TeamName {
		VisitingTeam,
		HomeTeam
	}

	public enum AIDifficulty {
		Easy,
		Medium,
		Hard
	}

	public GameObject mainCamera;
	public GameObject scoreboard;
	public GameObject endOfGamePromptController;
	public GameObject freeAgentPurchasedPlayersDeck;
	public GameObject freeAgentPlayersSentToMinorsDeck;

	public GameStates gameState;
	public GameTypeButton.GameTypes gameType;
	public bool preseason;
	public int numPlayers = 1;
	public int numBuyRounds;
	public int maxBuyRounds;
	public AIDifficulty aiDifficulty;
	public DeckController.Teams visitingTeam;
	public DeckController.Teams homeTeam;
	public TeamName activeTeam;
	/// <summary>The team whose free agents are on offer in the current buy round.</summary>
	public DeckController.Teams freeAgentTeam;

	// One slot a game, -1 for a game not played
	public int[] player1SeasonScores = { -1, -1, -1 };
	public int[] player2SeasonScores = { -1, -1, -1 };
	public int[] player1WorldSeriesScores = { -1, -1, -1, -1, -1, -1, -1 };
	public int[] player2WorldSeriesScores = { -1, -1, -1, -1, -1, -1, -1 };

	public int player1Hits;
	public int player2Hits;
	public int player1HomeRuns;
	public int player2HomeRuns;
	public int player1CancelledHits;
	public int player2CancelledHits;
	public int player1ExtraInningWins;
	public int player2ExtraInningWins;
	public int player1VisitorSaves;
	public int player2VisitorSaves;

	/// <summary>
	/// Opens a buy round for the free agents of the team; the side that does not own that team
	/// buys them.
	/// </summary>
	public void SetupForFreeAgentBuy(DeckController.Teams team) {
		numBuyRounds++;
		freeAgentTeam = team;
		activeTeam = team == visitingTeam ? TeamName.HomeTeam : TeamName.VisitingTeam;
		mainCamera.GetComponent<CameraController>().displayShown = CameraController.Displays.FreeAgent;
	}

	/// <summary>The visitor buys first, from the home team.</summary>
	public DeckController.Teams GetFirstRoundFreeAgentTeam() {
		return homeTeam;
	}

	/// <summary>
	/// Ends the buy round: the next round, from the visiting team, while rounds remain; else the
	/// next game begins.
	/// </summary>
	public void ProcessFreeAgentBuys() {
		freeAgentPurchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>().cardCount = 0;
		freeAgentPlayersSentToMinorsDeck.GetComponent<SentToMinorsDeckController>().cardCount = 0;
		if (numBuyRounds < maxBuyRounds) {
			SetupForFreeAgentBuy(visitingTeam);
		}
		else {
			scoreboard.GetComponent<Scoreboard>().player1Score = 0;
			scoreboard.GetComponent<Scoreboard>().player2Score = 0;
			gameState = GameStates.Normal;
			mainCamera.GetComponent<CameraController>().displayShown = CameraController.Displays.Field;
			endOfGamePromptController.GetComponent<EndOfGamePromptController>().dialogDismissed = false;
		}
	}
}
