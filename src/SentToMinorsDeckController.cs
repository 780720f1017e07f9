using UnityEngine;

/// <summary>
/// The pile of players sent to the minors in the current free-agent round.
/// </summary>
public class SentToMinorsDeckController : MonoBehaviour {
	public int cardCount;
}
