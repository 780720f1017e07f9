using UnityEngine;

/// <summary>
/// The main menu.
/// </summary>
public class MainMenu : MonoBehaviour {
	/// <summary>A screen squarer than 3:2, such as a 4:3 tablet's; a phone's 16:9 is not.</summary>
	public static bool isTablet() {
		return (float)Screen.width / Screen.height < 1.5f;
	}
}
