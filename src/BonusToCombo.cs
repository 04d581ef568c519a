/*
 * Grants the combo bonus once and passes its own pool entry to ExhaustItem before clearing offers.
 * Destruction and repair do nothing.
 */
using UnityEngine;

public class BonusToCombo : Item {
	public override void Equip(){
		PlayerController.player.GetBonusCombo ();
		int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<BonusToCombo> () != null) {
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
