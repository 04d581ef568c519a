using UnityEngine;

/// <summary>
/// Activates the combo slow-down effect and exhausts this item's pool entry. Destruction and repair
/// do nothing.
/// </summary>
public class ComboSlowDown : Item {
	public override void Equip(){
		PlayerController.player.GetComboSlowDown();
		int i = 0;
		// The last matching entry's index is kept; with no match it stays 0.
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<ComboSlowDown> () != null) {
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
