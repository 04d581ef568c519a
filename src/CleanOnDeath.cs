/*
 * Turns on the player's clean-on-death flag and exhausts this item's pool entry. Destruction and
 * repair leave the flag as it is.
 */
using UnityEngine;

public class CleanOnDeath : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		player.SetCleanOnDeath (true);
		int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<CleanOnDeath> () != null) {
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
