using UnityEngine;
using System.Collections;

/// <summary>
/// Opens and closes a prompt by spinning it while it grows from nothing or shrinks to nothing.
/// </summary>
public class UIPromptAnimations : MonoBehaviour {
	const int animationFrames = 10;

	public IEnumerator SpinAndGrow() {
		gameObject.SetActive(true);
		for (int frame = 0; frame <= animationFrames; ++frame) {
			SpinAndScale((float)frame / animationFrames);
			yield return null;
		}
	}

	public IEnumerator SpinAndShrink(System.Action callback) {
		for (int frame = animationFrames; frame >= 0; --frame) {
			SpinAndScale((float)frame / animationFrames);
			yield return null;
		}
		callback();
	}

	void SpinAndScale(float size) {
		transform.localScale = new Vector3(size, size, 1.0f);
		transform.localEulerAngles = new Vector3(0.0f, 0.0f, 360.0f * size);
	}
}
