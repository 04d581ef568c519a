/*
 * Activates the two-HP shield effect, switches the shield on and exhausts this item's pool entry.
 * Destruction and repair do nothing.
 */
using UnityEngine;

public class ComboToShield : Item {
	public override void Equip(){
		PlayerController.player.GetShieldTwoHP ();
		PlayerController.player.SetShield (true);
		int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<ComboToShield> () != null) {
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
