/*
 * Adds the part, activates the combo damage effect and refreshes the damage text. It then exhausts
 * this item's pool entry; destruction and repair change nothing.
 */
using UnityEngine;

public class ComboDamage : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		PlayerController.player.GetComboDmg ();
        ui.DisplayDamageText();
        int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<ComboDamage> () != null) {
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
