/*
 * Raises the combo count tied to overcharge by comboUp, then clears the offered items. Destruction
 * and repair do nothing.
 */
using UnityEngine;

public class ComboOverchargeUp : Item {
	public int comboUp;

	public override void Equip(){
		PlayerController.player.IncreaseOverchargeCombo (comboUp);
		lm.CleanItems ();
	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}
}
