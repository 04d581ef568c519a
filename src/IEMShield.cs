/*
 * Turns the IEM shield on at pickup and exhausts this item's pool entry. Destruction turns it off,
 * and repair turns it on once.
 */
using UnityEngine;

public class IEMShield : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		player.SetIEMShield (true);
		int i = 0;
		// The last matching entry's index is kept; with no match it stays 0.
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<IEMShield> () != null) {
				i = lm.itemPool.IndexOf (items);
			}
		}
		lm.ExhaustItem (lm.itemPool [i]);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.SetIEMShield (false);
	}

	public override void Repair(){
		if (!repaired) {
			repaired = true;
			player.SetIEMShield (true);
		}
	}
}
