using UnityEngine;

/// <summary>
/// A player card.
/// </summary>
public class CardController : MonoBehaviour {
	// In the order of DeckController.Teams; MLB's description is plural
	static readonly string[] teamDescriptions = { "Boston", "New York", "Chicago", "MLB All-Stars" };

	/// <summary>The team's name as shown.</summary>
	public static string GetTeamDescription(DeckController.Teams team) {
		return teamDescriptions[(int)team];
	}
}
