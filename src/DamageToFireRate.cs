/*
 * Trades damage for fire rate: pickup adds fireRateUp and removes damageDown. Destruction reverses
 * both, and the first repair reapplies them.
 */
using UnityEngine;

public class DamageToFireRate : Item {
	public float fireRateUp;
	public float damageDown;

	public override void Equip(){
		player.AddPart (gameObject);
		player.IncreaseFireRate (fireRateUp);
		player.DecreaseDamage (damageDown);
		// The fire-rate text is refreshed on every path, because the total rate changes each time.
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.DecreaseFireRate (fireRateUp);
		player.IncreaseDamage (damageDown);
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
	}

	public override void Repair(){
		// The repaired flag lets only the first Repair after a destruction reapply the trade.
		if (!repaired) {
			repaired = true;
			player.IncreaseFireRate (fireRateUp);
			player.DecreaseDamage (damageDown);
			ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		}
	}
}
