using UnityEngine;

/// <summary>
/// Grows the overcharge zone radius and the shockwave scale together.
/// </summary>
public class OverchargeUp : Item {
	public float overchargeRadiusUp;
	public override void Equip(){
		player.AddPart (gameObject);
		player.overchargeZone.GetComponent<SphereCollider> ().radius = player.overchargeZone.GetComponent<SphereCollider> ().radius + overchargeRadiusUp;
		// The scale grows ten times the radius step: overchargeRadiusUp 0.5 adds 5 to each axis.
		player.shockwave.transform.localScale = player.shockwave.transform.localScale + Vector3.one * (overchargeRadiusUp*10);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
	}

	public override void Repair(){
	}
}
