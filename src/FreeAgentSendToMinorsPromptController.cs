/*
 * Shows the send-to-minors prompt only while the free-agent display is on screen and the game is
 * in either send-to-minors state. Once the purchased and sent-to-minors decks hold equal card
 * counts, it moves the game to free-agent processing; otherwise it shows how many players are
 * still owed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeAgentSendToMinorsPromptController : MonoBehaviour
{
    public GameObject freeAgentSendToMinorsPrompt;
    public GameObject mainCamera;
    public GameObject freeAgentPurchasedPlayersDeck;
    public GameObject freeAgentPlayersSentToMinorsDeck;
    public GameObject gameController;
    public bool cardMoving = false;

    // Use this for initialization
    void Awake()
    {
        freeAgentSendToMinorsPrompt.gameObject.SetActive(false);
    }

    void Start()
    {
        if (!(MainMenu.isTablet()))
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The prompt is hidden every frame, so it stays visible only while every check below
        // passes in that frame.
        freeAgentSendToMinorsPrompt.gameObject.SetActive(false);
        if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Displays.FreeAgent)
        {
            if (gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 || gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2)
            {
                if (MainMenu.isTablet() || cardMoving == false)
                {
                    if (freeAgentPurchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>().cardCount == freeAgentPlayersSentToMinorsDeck.GetComponent<SentToMinorsDeckController>().cardCount)
                    {
                        // Changing the state first makes the check above fail on later frames, so
                        // ProcessFreeAgentBuys runs once.
                        gameObject.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.ProcessingFreeAgentBuys;
                        gameController.GetComponent<GameControlScript>().ProcessFreeAgentBuys();
                    }
                    else
                    {
                        // The prompt is hidden only when the game is PlayVsAI and the home team is
                        // active.
                        if (gameObject.GetComponent<GameControlScript>().gameType != GameTypeButton.GameTypes.PlayVsAI || gameObject.GetComponent<GameControlScript>().activeTeam != GameControlScript.TeamName.HomeTeam)
                        {
                            freeAgentSendToMinorsPrompt.gameObject.SetActive(true);
                            // With 5 purchased and 3 sent, this reads "You must send 2 player(s)
                            // to the minors."
                            freeAgentSendToMinorsPrompt.GetComponentInChildren<Text>().text = "You must send " + (freeAgentPurchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController>().cardCount - freeAgentPlayersSentToMinorsDeck.GetComponent<SentToMinorsDeckController>().cardCount) + " player(s) to the minors.";
                        }
                    }
                }
            }
        }
    }

}
