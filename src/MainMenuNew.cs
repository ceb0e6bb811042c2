using UnityEngine;

/// <summary>
/// The lobby's menu. GameController.Next sets isNextPressed before loading the lobby, so the
/// lobby then plays the level after the one just won.
/// </summary>
public class MainMenuNew : MonoBehaviour {
	public static bool isNextPressed;

	void Start () {
		if (isNextPressed) {
			FindObjectOfType<LevelSelection>().PlayLevel(LevelSelection.selectedLvlIdx + 1);
		}
	}
}
