/*
 * Turns the lateral cannon on at pickup and exhausts this item's pool entry. Destruction turns it
 * off.
 */
using UnityEngine;

public class LateralCannon : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		player.SetLateralCannon (true);
		int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<LateralCannon> () != null) {
				i = lm.itemPool.IndexOf (items);
			}
		}
		lm.ExhaustItem (lm.itemPool [i]);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		player.SetLateralCannon (false);
	}

	public override void Repair(){
		// This call runs at every Repair, with no repaired check.
		player.SetLateralCannon (true);
	}
}
