/*
 * Creates a game scene's objects in code and links their components. The game controller object
 * carries the game state, the save and two prompt controllers, and the decks copy their teams from
 * it. Each prompt is a canvas child, and its text objects are handed to its controller. Field
 * initializers make most objects before the constructor body runs. Each object joins the scene
 * that is active when it is made, which is the scene whose objects the frame loop updates.
 * Behaviours get Awake and Start on the next frame, not here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Stands in for Unity's game scene, which is not here: builds in code the objects that the scene
/// holds and wires their public fields as the scene does. Load a scene named Game first.
/// Player1's deck is the home team, Boston; Player2's is the visitor, the MLB All-Stars.
/// </summary>
public class GameScene {
	public GameObject gameController = new GameObject("GameController");
	public GameObject mainCamera = new GameObject("Main Camera");
	public GameObject scoreboard = new GameObject("Scoreboard");
	public GameObject seriesScoreboard = new GameObject("SeriesScoreboard");
	public GameObject player1Deck = new GameObject("Player1Deck");
	public GameObject player2Deck = new GameObject("Player2Deck");
	public GameObject cardDictionary = new GameObject("CardDictionary");
	public GameObject buyDeck = new GameObject("FreeAgentBuyDeck");
	public GameObject buyDeckCard = new GameObject("FreeAgentBuyDeckCard");
	public GameObject purchasedPlayersDeck = new GameObject("FreeAgentPurchasedPlayersDeck");
	public GameObject sentToMinorsDeck = new GameObject("FreeAgentPlayersSentToMinorsDeck");
	public GameObject canvas = new GameObject("Canvas");
	/// <summary>
	/// Made in the constructor by Prompt as children of canvas, so these stay null until it runs.
	/// </summary>
	public GameObject extraInningPrompt;
	public GameObject freeAgentSendToMinorsPrompt;
	public GameObject rateAppDlg;
	public GameObject endOfGamePrompt;
	public GameObject endOfGameController = new GameObject("EndOfGamePromptController");
	public GameControlScript control;
	public EndOfGamePromptController endOfGame;

	/// <summary>
	/// The decks copy homeTeam and visitingTeam here, so changing the teams on control after
	/// construction leaves the decks on Boston and MLB.
	/// </summary>
	public GameScene(GameTypeButton.GameTypes gameType) {
		control = gameController.AddComponent<GameControlScript>();
		control.gameType = gameType;
		control.homeTeam = DeckController.Teams.Boston;
		control.visitingTeam = DeckController.Teams.MLB;
		control.mainCamera = mainCamera;
		control.scoreboard = scoreboard;
		control.endOfGamePromptController = endOfGameController;
		control.freeAgentPurchasedPlayersDeck = purchasedPlayersDeck;
		control.freeAgentPlayersSentToMinorsDeck = sentToMinorsDeck;
		gameController.AddComponent<SaveRestoreGame>();
		mainCamera.AddComponent<CameraController>();
		scoreboard.AddComponent<Scoreboard>();
		seriesScoreboard.AddComponent<SeriesScoreboard>().gameController = gameController;
		player1Deck.AddComponent<DeckController>().team = control.homeTeam;
		player2Deck.AddComponent<DeckController>().team = control.visitingTeam;

		CardDictionaryController dictionary = cardDictionary.AddComponent<CardDictionaryController>();
		dictionary.back = new Texture2D { name = "Back" };
		dictionary.outline = new Texture2D { name = "Outline" };
		// Faces Face1 to Face20 fill slots 0 to 19, and GetFace(cardId) reads slot cardId - 1.
		// Card 3 gives Face3, while card 0, the no-card id, is out of range.
		dictionary.faces = Enumerable.Range(1, 20).Select(cardId => new Texture2D { name = "Face" + cardId }).ToArray();
		// As a child of buyDeck, the card's localPosition is relative to the buy deck; the program
		// zeroes it before each buy.
		buyDeckCard.transform.parent = buyDeck.transform;
		buyDeckCard.AddComponent<Renderer>();
		buyDeckCard.AddComponent<ObjectAnimator>();
		FreeAgentBuyDeckCardController card = buyDeckCard.AddComponent<FreeAgentBuyDeckCardController>();
		card.cardDictionary = cardDictionary;
		card.buyDeck = buyDeck;
		// The tests expect HideCard(true) to leave cardId at 0, so the card starts hidden and
		// holding no card.
		card.HideCard(true);
		purchasedPlayersDeck.AddComponent<PurchasedPlayersDeckController>();
		purchasedPlayersDeck.transform.position = new Vector3(40.0f, 0.0f, -10.0f);
		sentToMinorsDeck.AddComponent<SentToMinorsDeckController>();

		// The tests expect these sizes to stay on a 4:3 screen. On 1920x1080 they expect the
		// extra-inning prompt widened to 630 and the end-of-game prompt narrowed to 913.3 after
		// the first frame.
		extraInningPrompt = Prompt("ExtraInningPrompt", new Vector2(500.0f, 120.0f));
		Child(extraInningPrompt, "ExtraInningTxt").GetComponent<Text>().text = "Extra innings!";
		gameController.AddComponent<ExtraInningPromptController>().extraInningPrompt = extraInningPrompt;

		freeAgentSendToMinorsPrompt = Prompt("FreeAgentSendToMinorsPrompt", new Vector2(600.0f, 120.0f));
		// The text starts empty. The count message is read through the prompt's children, since
		// Text sits on this child and not on the prompt.
		Child(freeAgentSendToMinorsPrompt, "SendToMinorsTxt");
		FreeAgentSendToMinorsPromptController sendToMinors = gameController.AddComponent<FreeAgentSendToMinorsPromptController>();
		sendToMinors.freeAgentSendToMinorsPrompt = freeAgentSendToMinorsPrompt;
		sendToMinors.mainCamera = mainCamera;
		sendToMinors.freeAgentPurchasedPlayersDeck = purchasedPlayersDeck;
		sendToMinors.freeAgentPlayersSentToMinorsDeck = sentToMinorsDeck;
		sendToMinors.gameController = gameController;

		rateAppDlg = Prompt("RateAppDlg", new Vector2(600.0f, 300.0f));
		// The tests expect it opened after a solo 4-3 series win when rateAppPromptCount is 0.
		rateAppDlg.SetActive(false);

		endOfGamePrompt = Prompt("EndOfGamePrompt", new Vector2(1200.0f, 600.0f));
		endOfGamePrompt.AddComponent<UIPromptAnimations>();
		// Starts inactive, so callers wait for activeSelf. UIPromptAnimations.SpinAndGrow sets it
		// active on its first step and scales it up from 0 over 11 frames.
		endOfGamePrompt.SetActive(false);
		endOfGame = endOfGameController.AddComponent<EndOfGamePromptController>();
		endOfGame.gameController = gameController;
		endOfGame.mainCamera = mainCamera;
		endOfGame.scoreboard = scoreboard;
		endOfGame.seriesScoreboard = seriesScoreboard;
		endOfGame.player1Deck = player1Deck;
		endOfGame.player2Deck = player2Deck;
		endOfGame.rateAppDlg = rateAppDlg;
		endOfGame.endOfGamePrompt = endOfGamePrompt;
		endOfGame.endOfGameLastGameResumeTxt = Child(endOfGamePrompt, "LastGameResumeTxt");
		endOfGame.endOfGameSeriesResumeTxt = Child(endOfGamePrompt, "SeriesResumeTxt");
		endOfGame.player1ScoresTeamIndicator = Child(endOfGamePrompt, "Player1ScoresTeamIndicator");
		endOfGame.player2ScoresTeamIndicator = Child(endOfGamePrompt, "Player2ScoresTeamIndicator");
		// Seven game slots, Player1Game1 to Player1Game7, match the seven World Series score
		// slots; element 3 is game 4.
		endOfGame.player1Scores = Enumerable.Range(1, 7).Select(game => Child(endOfGamePrompt, "Player1Game" + game)).ToArray();
		endOfGame.player2Scores = Enumerable.Range(1, 7).Select(game => Child(endOfGamePrompt, "Player2Game" + game)).ToArray();
		endOfGame.player1StatsTeamIndicator = Child(endOfGamePrompt, "Player1StatsTeamIndicator");
		endOfGame.player2StatsTeamIndicator = Child(endOfGamePrompt, "Player2StatsTeamIndicator");
		endOfGame.player1RunsPerGameTxt = Child(endOfGamePrompt, "Player1RunsPerGameTxt");
		endOfGame.player2RunsPerGameTxt = Child(endOfGamePrompt, "Player2RunsPerGameTxt");
		endOfGame.player1HitsPerGameTxt = Child(endOfGamePrompt, "Player1HitsPerGameTxt");
		endOfGame.player2HitsPerGameTxt = Child(endOfGamePrompt, "Player2HitsPerGameTxt");
		endOfGame.player1HRsPerGameTxt = Child(endOfGamePrompt, "Player1HRsPerGameTxt");
		endOfGame.player2HRsPerGameTxt = Child(endOfGamePrompt, "Player2HRsPerGameTxt");
		endOfGame.player1CancelledHitsPerGameTxt = Child(endOfGamePrompt, "Player1CancelledHitsPerGameTxt");
		endOfGame.player2CancelledHitsPerGameTxt = Child(endOfGamePrompt, "Player2CancelledHitsPerGameTxt");
		endOfGame.player1ExtraInningWinsTxt = Child(endOfGamePrompt, "Player1ExtraInningWinsTxt");
		endOfGame.player2ExtraInningWinsTxt = Child(endOfGamePrompt, "Player2ExtraInningWinsTxt");
		endOfGame.player1SavesTxt = Child(endOfGamePrompt, "Player1SavesTxt");
		endOfGame.player2SavesTxt = Child(endOfGamePrompt, "Player2SavesTxt");
	}

	/// <summary>
	/// AddComponent&lt;RectTransform&gt; replaces the Transform and carries over its parent but not
	/// its children. It must therefore come before Child puts text objects under the prompt.
	/// </summary>
	GameObject Prompt(string name, Vector2 size) {
		GameObject prompt = new GameObject(name);
		prompt.AddComponent<RectTransform>().sizeDelta = size;
		prompt.transform.parent = canvas.transform;
		return prompt;
	}

	/// <summary>
	/// Each child holds its own Text, empty at first. It is active in the hierarchy only while its
	/// parent is.
	/// </summary>
	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.AddComponent<Text>();
		return child;
	}
}
