using UnityEngine;

/// <summary>
/// Enables the overcharge clean-screen mode and shows its icon. It then exhausts this item's pool
/// entry; destruction and repair do nothing.
/// </summary>
public class OverchargeCleanScreen : Item {
	public override void Equip(){
		player.SetOverchargeAllClean (true);
        // The UIManager is found by search here, not read from the cached ui field.
        UIManager tempUI = FindObjectOfType<UIManager>();
        tempUI.noBulletIcon.SetActive(true);
        int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<OverchargeCleanScreen> () != null) {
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
