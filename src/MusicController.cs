using UnityEngine;

/// <summary>
/// The lobby's music, kept across loads; the first instance wins.
/// </summary>
public class MusicController : MonoBehaviour {
	public float lowVolumeLevel = 0.3f;

	private static MusicController instance = null;

	MusicController() {}

	public static MusicController Music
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

	public void lowVolume()
	{
		GetComponent<AudioSource>().volume = lowVolumeLevel;
	}
}
