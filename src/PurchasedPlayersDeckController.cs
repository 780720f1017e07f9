using UnityEngine;

/// <summary>
/// The pile of players bought in the current free-agent round.
/// </summary>
public class PurchasedPlayersDeckController : MonoBehaviour {
	public int cardCount;
}
