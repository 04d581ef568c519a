/*
 * Adds damageUp on pickup and removes it on destruction. The first repair after that adds it back,
 * and the damage text is refreshed on each path.
 */
using UnityEngine;

public class DamageUp : Item {
	public float damageUp;

	public override void Equip(){
		player.AddPart (gameObject);
		player.IncreaseDamage (damageUp);
		ui.DisplayDamageText ();
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.DecreaseDamage (damageUp);
		ui.DisplayDamageText ();
	}

	public override void Repair(){
		if (!repaired) {
			repaired = true;
			player.IncreaseDamage (damageUp);
			ui.DisplayDamageText ();
		}
	}
}
