using UnityEngine;

/// <summary>
/// Lengthens the overcharge timer and turns on the no-kill overcharge mode. It then shows its icon
/// and exhausts this item's pool entry; destruction and repair do nothing.
/// </summary>
public class OverchargeDontKill : Item {

	public float overchargeTimerUp;
	public override void Equip(){
		player.ChangeOverchargeTimer (overchargeTimerUp);
		player.SetOverchargeDontKill (true);
        // The UIManager is located by search rather than through the inherited ui field.
        UIManager tempUI = FindObjectOfType<UIManager>();
        tempUI.noExplodeIcon.SetActive(true);
        int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<OverchargeDontKill> () != null) {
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
