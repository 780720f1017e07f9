using UnityEngine;
using System.IO;

/// <summary>
/// The saved game, a file in the persistent data folder.
/// </summary>
public class SaveRestoreGame : MonoBehaviour {
	public void EraseSave() {
		File.Delete(Path.Combine(Application.persistentDataPath, "SavedGame.dat"));
	}
}
