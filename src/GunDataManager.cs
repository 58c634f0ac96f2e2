/*
 * Shows one weapon object by index and hides the rest; an index outside the array hides them all.
 */
using UnityEngine;

public class GunDataManager : MonoBehaviour {
	public GameObject[] weapons;
	public int bullets;

	/// <summary>Shows only the chosen weapon's object.</summary>
	public void setWeapon (int weapon, int bullets) {
		for (int i = 0; i < weapons.Length; i++) {
			weapons [i].SetActive (i == weapon);
		}
		this.bullets = bullets;
	}
}
