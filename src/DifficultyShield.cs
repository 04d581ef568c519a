using UnityEngine;

/// <summary>
/// Adds the part, activates the difficulty shield effect and shows the new shield regeneration
/// rate. It then exhausts its pool entry; destruction and repair do nothing.
/// </summary>
public class DifficultyShield : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		PlayerController.player.GetDifficultyShield ();
		ui.DisplayShieldText (PlayerController.player.GetShieldRegenerationRate());
		int i = 0;
		// With no matching pool entry, index 0 is exhausted.
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<DifficultyShield> () != null) {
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
