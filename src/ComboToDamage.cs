/*
 * Trades chain for damage: pickup adds damageUp and removes comboDown from the chain. Destruction
 * reverses both, and the first repair reapplies them.
 */
using UnityEngine;

public class ComboToDamage : Item {
	public float damageUp;
	public float comboDown;
	public override void Equip(){
		player.AddPart (gameObject);
		player.IncreaseDamage (damageUp);
		player.DecreaseChain (comboDown);
		// Each of the three paths refreshes the damage text after changing damage.
		ui.DisplayDamageText ();
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.DecreaseDamage (damageUp);
		player.IncreaseChain (comboDown);
		ui.DisplayDamageText ();
	}

	public override void Repair(){
		if (!repaired) {
			repaired = true;
			player.IncreaseDamage (damageUp);
			player.DecreaseChain (comboDown);
			ui.DisplayDamageText ();
		}
	}
}
