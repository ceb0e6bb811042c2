/*
 * Asset holding the weapon list, with a lookup by reference and four properties that each scan for
 * the best value of one stat. Each scan replaces its pick only on a strict improvement, so the
 * earliest weapon wins ties, and it returns null for an empty array.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WeaponsInfo", menuName = "Weapons/WeaponsInfo", order = 2)]
public class WeaponsInfo : ScriptableObject {
	public Weapon[] weapons;

	/// <summary>
	/// Compares references and returns the first matching position, or -1 when absent.
	/// </summary>
	public int IndexOf(Weapon weapon) {
		for (int i = 0; i < weapons.Length; i++) {
			if (weapons [i] == weapon) {
				return i;
			}
		}
		return -1;
	}

	public Weapon BestDamageWeapon {
		get {
			if (weapons.Length == 0) {
				return null;
			}
			Weapon weapon = weapons [0];
			for (int i = 1; i < weapons.Length; i++) {
				if (weapons [i].damage > weapon.damage) {
					weapon = weapons [i];
				}
			}
			return weapon;
		}
	}

	public Weapon BestAmmoWeapon {
		get {
			if (weapons.Length == 0) {
				return null;
			}
			Weapon weapon = weapons [0];
			for (int i = 1; i < weapons.Length; i++) {
				if (weapons [i].ammo > weapon.ammo) {
					weapon = weapons [i];
				}
			}
			return weapon;
		}
	}

	public Weapon BestMagazineWeapon {
		get {
			if (weapons.Length == 0) {
				return null;
			}
			Weapon weapon = weapons [0];
			for (int i = 1; i < weapons.Length; i++) {
				if (weapons [i].magazineSize > weapon.magazineSize) {
					weapon = weapons [i];
				}
			}
			return weapon;
		}
	}

	public Weapon BestAccuracyWeapon {
		get {
			if (weapons.Length == 0) {
				return null;
			}
			Weapon weapon = weapons [0];
			for (int i = 1; i < weapons.Length; i++) {
				// Lower inaccuracy wins here, unlike the other three; e.g. 0.3, 0.1, 0.1 returns
				// the second weapon.
				if (weapons [i].inaccuracy < weapon.inaccuracy) {
					weapon = weapons [i];
				}
			}
			return weapon;
		}
	}
}
