/*
 * Only Unlock acts: it stores 1 as the endless-life value.
 */
using UnityEngine;

public class EndlessLifeUp : Item {
	public override void Equip(){
	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}

	public override void Unlock(){
		PlayerPrefsManager.SetEndlessLife (1);
	}
}
