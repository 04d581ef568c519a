/*
 * Adds chainUp to the chain on pickup and subtracts it on destruction. The first repair after that
 * adds it back.
 */
using UnityEngine;

public class ChainUp : Item {
	public float chainUp;

	public override void Equip(){
		player.AddPart (gameObject);
		player.IncreaseChain (chainUp);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.DecreaseChain (chainUp);
	}

	public override void Repair(){
		if (!repaired) {
			repaired = true;
			player.IncreaseChain (chainUp);
		}
	}
}
