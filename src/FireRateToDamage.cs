/*
 * Trades fire rate for damage: pickup removes fireRateDown and adds damageUp. Destruction reverses
 * both, and the first repair reapplies them.
 */
using UnityEngine;

public class FireRateToDamage : Item {
	public float fireRateDown;
	public float damageUp;

	public override void Equip(){
		player.AddPart (gameObject);
		player.DecreaseFireRate (fireRateDown);
		player.IncreaseDamage (damageUp);
		// The fire-rate text is shown after each change, because the total rate moves with every
		// path.
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.IncreaseFireRate (fireRateDown);
		player.DecreaseDamage (damageUp);
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
	}

	public override void Repair(){
		// The repaired flag stops repeated repairs from stacking the trade.
		if (!repaired) {
			repaired = true;
			player.DecreaseFireRate (fireRateDown);
			player.IncreaseDamage (damageUp);
			ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		}
	}
}
