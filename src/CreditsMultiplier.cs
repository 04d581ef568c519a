/*
 * Saves the multiplier through PlayerPrefsManager rather than on the player. It then exhausts this
 * item's pool entry and clears the offered items.
 */
using UnityEngine;

public class CreditsMultiplier : Item {
	public float multiplier;
	public override void Equip(){
		PlayerPrefsManager.SetCreditsMultiplier (multiplier);
		int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<CreditsMultiplier> () != null) {
				i = lm.itemPool.IndexOf (items);
			}
		}
		lm.ExhaustItem (lm.itemPool [i]);
		lm.CleanItems ();
	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}
}
