/*
 * Raises the minimal combo and the challenge level on pickup.
 */
using UnityEngine;

public class ComboMinUp : Item {
	public int comboMinUp;
	public int difficultyUp;

	public override void Equip(){
		PlayerController.player.AddMinimalCombo (comboMinUp);
		// difficultyUp is scaled by 100, so a value of 2 sends 200.
		PlayerController.player.AddChallengeUp (difficultyUp * 100);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		
	}

	public override void Repair(){
		
	}
}
