/*
 * Turns double chain on at pickup and exhausts this item's pool entry. Destruction turns it off.
 */
using UnityEngine;

public class DoubleChainTime : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		player.SetDoubleChain (true);
		int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<DoubleChainTime> () != null) {
				i = lm.itemPool.IndexOf (items);
			}
		}
		lm.ExhaustItem (lm.itemPool [i]);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		player.SetDoubleChain (false);
	}

	public override void Repair(){
		// Unlike the repaired-guarded items, this turns double chain on at every call.
		player.SetDoubleChain (true);
	}
}
