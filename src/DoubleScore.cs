using UnityEngine;

/// <summary>
/// Activates double score, refreshes the shield text with the regeneration rate and switches the
/// shield on. It then exhausts this item's pool entry; destruction and repair do nothing.
/// </summary>
public class DoubleScore : Item {
	public override void Equip(){
		PlayerController.player.GetDoubleScore();
        ui.DisplayShieldText(PlayerController.player.GetShieldRegenerationRate());
        PlayerController.player.SetShield(true);
        int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<DoubleScore> () != null) {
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
