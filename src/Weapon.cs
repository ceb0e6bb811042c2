/*
 * Asset type holding one weapon's display data and stats; it can be created from the editor's
 * Assets menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Weapon", menuName = "Weapons/Weapon", order = 1)]
public class Weapon : ScriptableObject {
	public string weaponName = "New Weapon";
	public Sprite weaponImage;
	public GameObject weaponModel;
	public int price;
	public float damage;
	public int ammo;
	public int magazineSize;
	public float inaccuracy;
}
