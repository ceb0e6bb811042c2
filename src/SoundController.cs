using UnityEngine;

/// <summary>
/// Button sounds, kept across loads; the first instance wins.
/// </summary>
public class SoundController : MonoBehaviour {
	public AudioClip click;

	private static SoundController instance = null;

	SoundController() {}

	public static SoundController Sound
	{
		get { return instance; }
	}

	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	public void Click()
	{
		GetComponent<AudioSource>().PlayOneShot(click);
	}
}
