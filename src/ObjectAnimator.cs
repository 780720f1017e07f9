/*
 * Moves through each destination in order, ten frames per leg, lerping from where that leg began
 * with t running from 1/10 to 10/10. The callback, if any, runs after the last leg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves its object through a list of positions.
/// </summary>
public class ObjectAnimator : MonoBehaviour {
	const int framesPerMove = 10;

	public IEnumerator MoveTo(List<Vector3> destPositions, System.Action callback) {
		foreach (Vector3 destPosition in destPositions) {
			Vector3 startPosition = transform.position;
			for (int frame = 1; frame <= framesPerMove; ++frame) {
				transform.position = Vector3.Lerp(startPosition, destPosition, (float)frame / framesPerMove);
				yield return null;
			}
		}
		if (callback != null) {
			callback();
		}
	}
}
