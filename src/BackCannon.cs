/*
 * Turns the back cannon on at pickup and exhausts this item's pool entry. Destruction turns the
 * cannon off, and repair turns it on once.
 */
using UnityEngine;

public class BackCannon : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		player.SetBackCannon (true);
		int i = 0;
		// The last pool entry carrying this component wins; with no match, entry 0 is exhausted.
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<BackCannon> () != null) {
				i = lm.itemPool.IndexOf (items);
			}
		}
		lm.ExhaustItem (lm.itemPool [i]);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.SetBackCannon (false);
	}

	public override void Repair(){
		if (!repaired) {
			player.SetBackCannon (true);
			repaired = true;
		}
	}
}
