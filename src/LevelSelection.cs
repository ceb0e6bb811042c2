using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the number of the level being played; level n is scene n, the lobby is scene 0.
/// </summary>
public class LevelSelection : MonoBehaviour {
	public static int selectedLvlIdx;

	// An open level button's click plays its level.
	public void PlayLevel (int level) {
		selectedLvlIdx = level;
		SceneManager.LoadScene(level);
	}
}
