/*
 * Adds fireRateUp on pickup and subtracts it when the ship is destroyed. The first repair after
 * that adds it back.
 */
using UnityEngine;

public class FireRateUp : Item {
	public float fireRateUp;

	public override void Equip(){
		player.AddPart (gameObject);
		player.IncreaseFireRate (fireRateUp);
		// The displayed value is the player's total fire rate after the change, not fireRateUp
		// itself.
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.DecreaseFireRate (fireRateUp);
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
	}

	public override void Repair(){
		if (!repaired) {
			repaired = true;
			player.IncreaseFireRate (fireRateUp);
			ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		}
	}
}
