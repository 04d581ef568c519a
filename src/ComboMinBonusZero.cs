/*
 * Activates the zero-bonus combo minimum effect and exhausts this item's pool entry. Destruction
 * and repair do nothing.
 */
using UnityEngine;

public class ComboMinBonusZero : Item {
	public override void Equip(){
		PlayerController.player.GetComboMinBonusZero();
		int i = 0;
		// The last matching entry's index is kept; with no match it stays 0.
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<ComboMinBonusZero> () != null) {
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
