/*
 * Adds a fixed number of combos to the player, then clears the offered items.
 */
using UnityEngine;

public class Combo : Item {
	public int combos;
	public override void Equip(){
		PlayerController.player.AddCombos (combos);
		lm.CleanItems ();
	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}
}
