using UnityEngine;

/// <summary>
/// Lengthens the overcharge timer and enables overcharge without bonus. It then shows its icon and
/// exhausts this item's pool entry; destruction and repair do nothing.
/// </summary>
public class OverchargeWithoutBonus : Item {
	public float overchargeTimerUp;
	public override void Equip(){
		player.ChangeOverchargeTimer (overchargeTimerUp);
		player.SetOverchargeWithoutBonus (true);
        // The UIManager is found by search instead of the cached ui field.
        UIManager tempUI = FindObjectOfType<UIManager>();
        tempUI.noBonusIcon.SetActive(true);
        int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<OverchargeWithoutBonus> () != null) {
				i = lm.itemPool.IndexOf (items);
			}
		}
		lm.ExhaustItem (lm.itemPool [i]);
		lm.CleanItems ();
	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}
}
