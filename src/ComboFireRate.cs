/*
 * Adds the part, activates the combo fire-rate effect and shows the resulting total fire rate. It
 * then exhausts its pool entry; destruction and repair do nothing.
 */
using UnityEngine;

public class ComboFireRate : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		PlayerController.player.GetComboFireRate ();
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		int i = 0;
		// With no matching pool entry, index 0 is exhausted.
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<ComboFireRate> () != null) {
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
