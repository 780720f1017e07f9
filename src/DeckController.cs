using UnityEngine;

/// <summary>
/// A player's deck, of one team's cards.
/// </summary>
public class DeckController : MonoBehaviour {
	public enum Teams {
		Boston,
		NewYork,
		Chicago,
		MLB
	}

	public Teams team;
}
