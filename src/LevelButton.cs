/*
 * Locks or unlocks a level-select button at Start from the PlayerPrefs key "complete" plus num,
 * which GameController.LevelComplete sets to 1 for the next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

    public int num;
    public Text number;
    public Image locked;

    void Start () {

        // Level 1 is always open. A missing key reads as 0, so num 4 stays locked until
        // "complete4" is nonzero.
        if (num != 1 && PlayerPrefs.GetInt(("complete" + num)) == 0)
        {
            GetComponent<Button>().interactable = false;
            locked.gameObject.SetActive(true);
            number.gameObject.SetActive(false);
        }
        else
        {
            GetComponent<Button>().interactable = true;
            locked.gameObject.SetActive(false);
            number.gameObject.SetActive(true);
        }
	}
	
	void Update () {
		
	}
}
