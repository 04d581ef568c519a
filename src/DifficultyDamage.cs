using UnityEngine;

/// <summary>
/// Adds the part, activates the difficulty damage effect and refreshes the damage text. It then
/// exhausts this item's pool entry; destruction and repair do nothing.
/// </summary>
public class DifficultyDamage : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		PlayerController.player.GetDifficultyDmg ();
		ui.DisplayDamageText ();
		int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<DifficultyDamage> () != null) {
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
