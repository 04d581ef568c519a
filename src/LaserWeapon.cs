/*
 * Equips the laser and shows the new total fire rate; destruction and repair use Item's empty
 * defaults.
 */
using UnityEngine;

public class LaserWeapon : Item {
	public override void Equip(){
		player.EquipLaser();
		ui.DisplayFireRateText (PlayerController.player.GetTotalFireRate());
		lm.CleanItems ();
	}
}
