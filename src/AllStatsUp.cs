/*
 * Raises shield rate, damage, fire rate and speed by the item's amounts on pickup. It removes the
 * same amounts when the ship is destroyed and adds them back once on repair.
 */
using UnityEngine;

public class AllStatsUp : Item {
	public float damageUp;
	public float speedUp;
	public float fireRateUp;
	public float shieldUp;

	public override void Equip(){
		player.AddPart (gameObject);
		player.IncreseShieldRate (shieldUp);
		player.IncreaseDamage (damageUp);
		player.IncreaseFireRate (fireRateUp);
		player.IncreaseSpeed (speedUp);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.DecreseShieldRate (shieldUp);
		player.DecreaseDamage (damageUp);
		player.DecreaseFireRate (fireRateUp);
		player.DecreaseSpeed (speedUp);
	}

	public override void Repair(){
		// The repaired flag lets only the first Repair after a destruction add the bonuses again.
		if (!repaired) {
			repaired = true;
			player.IncreseShieldRate (shieldUp);
			player.IncreaseDamage (damageUp);
			player.IncreaseFireRate (fireRateUp);
			player.IncreaseSpeed (speedUp);
		}
	}
}
