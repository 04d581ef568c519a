/*
 * Shortens the overcharge timer by overchargeChargeUp. Whatever that leaves, values under 5 are
 * raised to exactly 5.
 */
using UnityEngine;

public class OverchargeChargeUp : Item {
	public float overchargeChargeUp;
	public override void Equip(){
		player.ChangeOverchargeTimer (-overchargeChargeUp);
		if (player.timeBeforeOvercharge < 5f) {
			player.timeBeforeOvercharge = 5f;
		}
		lm.CleanItems ();
	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}
}
