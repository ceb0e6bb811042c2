/*
 * Stores settings and progress in PlayerPrefs and is reached through the static Instance, which is
 * set by the first Prefs object to wake. Every property reads or writes its key directly, so
 * nothing is cached. Booleans are written as 1 or 0 and read as true only when the stored value is
 * 1.
 */
using UnityEngine;

public class Prefs : MonoBehaviour {
	public float defaultSensi;

	private static Prefs instance = null;
	string 	k_RateUsCounter 	= "RateUsCounter",
	k_RateDone 			= "IsRateDone",
	k_FirstGame 		= "IsFirstGame",
	k_NoAdsPurchased 	= "IsNoAdsPurchased",
	k_hasWeapon 		= "HasWeaponNumber",
	k_selectedWeapon 	= "SelectedWeapon",
	k_cash 				= "Cash",
	k_aimSensitivity 	= "AimSensitivity";

	Prefs() {}

	public static Prefs Instance
	{
		get { return instance; }
	}

	public float AimSensitivity
	{
		// defaultSensi is used only while the key has never been written.
		get { return PlayerPrefs.GetFloat(k_aimSensitivity, defaultSensi); }
		set { PlayerPrefs.SetFloat(k_aimSensitivity, value); }
	}

	public int SelectedWeapon
	{
		get { return PlayerPrefs.GetInt(k_selectedWeapon, 0); }
		set { PlayerPrefs.SetInt(k_selectedWeapon, value); }
	}

	public int CurrentCash
	{
		get { return PlayerPrefs.GetInt(k_cash, 0); }
		set { PlayerPrefs.SetInt(k_cash, value); }
	}

	/// <summary>
	/// Instance stays null until a Prefs object's Awake has run, so other objects reading it in
	/// their own Awake may get null.
	/// </summary>
	void Awake()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	public bool HasWeapon(int weaponNumber)
	{
		int num = 0;
		// Weapon 0 counts as owned by default and every other weapon as not owned. The key is the
		// prefix plus the number, e.g. HasWeaponNumber3.
		if (weaponNumber == 0) {
			num = 1;
		}
		return PlayerPrefs.GetInt(k_hasWeapon + weaponNumber, num) == 1;
	}

	public void SetHasWeaponStatus(int weaponNumber, bool status)
	{
		int boolInt = status ? 1 : 0;
		PlayerPrefs.SetInt(k_hasWeapon + weaponNumber, boolInt);
	}


	public int RateUsCounter
	{
		get { return PlayerPrefs.GetInt(k_RateUsCounter, 0); }
		set { PlayerPrefs.SetInt(k_RateUsCounter, value); }
	}

	public bool IsRateDone
	{
		get { return PlayerPrefs.GetInt(k_RateDone, 0) == 1; }
		set { PlayerPrefs.SetInt(k_RateDone, value?1:0); }
	}

	public bool IsFirstGame
	{
		// Defaults to true until something writes false.
		get { return PlayerPrefs.GetInt(k_FirstGame, 1) == 1; }
		set { PlayerPrefs.SetInt(k_FirstGame, value?1:0); }
	}

	public bool IsNoAdsPurchased
	{
		get { return PlayerPrefs.GetInt(k_NoAdsPurchased, 0) == 1; }
		set { PlayerPrefs.SetInt(k_NoAdsPurchased, value?1:0); }
	}

}
