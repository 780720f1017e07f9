using UnityEngine;

/// <summary>
/// The main camera, turned to one display at a time.
/// </summary>
public class CameraController : MonoBehaviour {
	public enum Displays {
		Field,
		FreeAgent
	}

	public Displays displayShown;
}
