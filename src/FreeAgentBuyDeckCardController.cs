/*
 * Controls one card of the free-agent buy deck. Each Show method activates the object, enables its
 * renderer, sets the material texture to the card's face (looked up by cardId in the card
 * dictionary), the shared back or the outline, and records the choice in display. HideCard turns
 * the card off, and MoveTo animates it along a raised path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FreeAgentBuyDeckCardController : MonoBehaviour {
	public enum DisplayType {
		Back,
		Face,
		Outline
	}

	public int cardId;
	public GameObject cardDictionary;
	public DisplayType display;
	public GameObject buyDeck;
	
	public void ShowFace() {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		display = DisplayType.Face;
	}
	
	public void ShowBack() {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		display = DisplayType.Back;
	}
	
	public void ShowOutline() {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
	}
	
	/// <summary>
	/// Passing true also resets cardId to 0.
	/// </summary>
	public void HideCard(bool eraseId) {
		GetComponent<Renderer>().enabled = false;
		gameObject.SetActive(false);
		if (eraseId == true) {
			cardId = 0;
		}
	}
	
	/// <summary>
	/// The card first rises to height 20 above its current spot, then travels to the destination;
	/// callers can yield on this coroutine to wait for it to arrive.
	/// </summary>
	public IEnumerator MoveTo(Vector3 destPosition) {
		List<Vector3> destPositions = new List<Vector3>();
		destPositions.Add(new Vector3(gameObject.transform.position.x, 20.0f, gameObject.transform.position.z));
		destPositions.Add(destPosition);
		yield return StartCoroutine(GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
	}
	
	void Start() {	
	}
	
	void Update() {
	}
}
