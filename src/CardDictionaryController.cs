using UnityEngine;

/// <summary>
/// The card art: the back, the outline and each card's face. Card ids start at 1; 0 is no card.
/// </summary>
public class CardDictionaryController : MonoBehaviour {
	public Texture back;
	public Texture outline;
	public Texture[] faces;

	public Texture GetFace(int cardId) {
		return faces[cardId - 1];
	}
}
