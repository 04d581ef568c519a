/*
 * Unequips the player's weapons and shows the new total fire rate. Destruction repeats this, and
 * repair repeats it once until the next destruction.
 */
using UnityEngine;

public class BulletGun : Item {
	public override void Equip(){
		player.UnequipWeapons ();
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.UnequipWeapons ();
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
	}

	public override void Repair(){
		if (!repaired) {
			repaired = true;
			player.UnequipWeapons ();
			ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		}
	}
}
