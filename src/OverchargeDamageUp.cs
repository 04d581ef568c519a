using UnityEngine;

/// <summary>
/// Adds overchargeDamageUp to bossDamage on the overcharge zone's Explosion; nothing else on the
/// explosion changes.
/// </summary>
public class OverchargeDamageUp : Item {
	public float overchargeDamageUp;
	public override void Equip(){
		Explosion expl = player.overchargeZone.GetComponent<Explosion>();

		expl.bossDamage += overchargeDamageUp;

		lm.CleanItems ();
	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}
}
