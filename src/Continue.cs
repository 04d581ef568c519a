/*
 * Only Unlock acts: it sets the stored total of continues to 1.
 */
using UnityEngine;

public class Continue : Item {
	public override void Equip(){

	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}

	public override void Unlock(){
		PlayerPrefsManager.SetTotalContinues (1);
	}
}
